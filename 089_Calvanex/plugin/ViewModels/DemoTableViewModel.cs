namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The demo table of a synchronous competition (SyncAnswerCompetition/Index): the timeouts of its
    /// steps.
    /// </summary>
    public class DemoTableViewModel : CompetitionViewModel
    {
        public int AnswerBlinkingTimeout { get; set; }

        public int AnswerCorrectnessHighlightingTimeout { get; set; }

        public int NextStepCountdownDuration { get; set; }

        public int AnswerHasBeenGivenTimeout { get; set; }

        public int FailedAnswerHasBeenGivenTimeout { get; set; }
    }
}
