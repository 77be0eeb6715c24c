/*
 * Holds the signed-in table, the competition kind, the training-material flag and any error
 * message the authorized-table page renders.
 */
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The model of AuthCompetitionTable/AuthorizedTable.
    /// </summary>
    public class AuthorizedTableViewModel
    {
        public string ErrorMessage { get; set; }

        public bool IsTrainingMaterial { get; set; }

        public CompetitionType CompetitionType { get; set; }

        public CompetitionTableViewModel Table { get; set; }
    }
}
