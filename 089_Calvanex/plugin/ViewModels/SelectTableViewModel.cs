using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// Signing in on a competition table (AuthCompetitionTable/SelectTable): the table and its
    /// password, the table signed in on, and the kind of the competition.
    /// </summary>
    public class SelectTableViewModel
    {
        public string TableString { get; set; }

        public string Password { get; set; }

        public bool IsAuthOnTable { get; set; }

        public CompetitionTableViewModel Table { get; set; }

        public CompetitionType CompetitionType { get; set; }

        public bool IsTrainingMaterial { get; set; }

        public string ErrorMessage { get; set; }
    }
}
