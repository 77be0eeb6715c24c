namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// A table in a synchronous competition (SyncAnswerCompetitionTest/Index): its name and the
    /// timeouts of its steps.
    /// </summary>
    public class GameTableViewModel : CompetitionViewModel
    {
        public string TableName { get; set; }

        public int PrepareForAnswerTimeout { get; set; }

        public int AnswerHasBeenGivenTimeout { get; set; }

        public int AnswerBlinkingTimeout { get; set; }
    }
}
