namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// A competition table (a participant's place): its id and name.
    /// </summary>
    public class CompetitionTableViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
