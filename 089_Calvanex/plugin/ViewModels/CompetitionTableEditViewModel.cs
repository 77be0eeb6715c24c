namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The model of CompetitionTable/Edit: the table edited.
    /// </summary>
    public class CompetitionTableEditViewModel
    {
        public CompetitionTableViewModel Table { get; set; }
    }
}
