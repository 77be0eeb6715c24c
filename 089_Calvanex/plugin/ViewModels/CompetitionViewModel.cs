namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The model of SyncQuestionBase.master and of the pages on it.
    /// </summary>
    public class CompetitionViewModel
    {
        public bool IsTraining { get; set; }
    }
}
