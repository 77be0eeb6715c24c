/*
 * Holds the competition kind, whether the competition has started, and an error for the
 * competition start page.
 */
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The competition's start page (Competition/Index).
    /// </summary>
    public class CompetitionIndexViewModel
    {
        public CompetitionType CompetitionType { get; set; }

        public bool CompetitionHasBeenStarted { get; set; }

        public string Error { get; set; }
    }
}
