namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The end of a competition run (CompetitionTest/FinalPage, SyncAnswerCompetitionTest/FinalPage):
    /// its message and image.
    /// </summary>
    public class CompetitionTestFinalPageViewModel
    {
        public string Message { get; set; }

        public string Image { get; set; }
    }
}
