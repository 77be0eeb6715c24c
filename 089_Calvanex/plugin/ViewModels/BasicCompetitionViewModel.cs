namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The model of BasicQuestionBase.master and of the pages on it.
    /// </summary>
    public class BasicCompetitionViewModel
    {
        public bool IsTraining { get; set; }

        public bool ShowPlace { get; set; }

        public bool ShowErrors { get; set; }

        public CompetitionStatisticsViewModel Statistics { get; set; }
    }
}
