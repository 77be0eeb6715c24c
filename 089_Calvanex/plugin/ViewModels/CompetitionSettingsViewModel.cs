using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Configuration;

namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The competition settings form (CompetitionSettings/CompetitionSettingsForm): the settings,
    /// the kinds to choose from, the chosen course and group, and the number of tables.
    /// </summary>
    public class CompetitionSettingsViewModel
    {
        public CompetitionConfiguration Config { get; set; }

        public IEnumerable<SelectListItem> CompetitionTypes { get; set; }

        public string SelectedCourseName { get; set; }

        public string SelectedGroupName { get; set; }

        public int TablesCount { get; set; }

        public bool AutoAwake { get; set; }

        public int PrepareForAnswerTimeout { get; set; }

        public int AnswerHasBeenGivenTimeout { get; set; }

        public int AnswerBlinkingTimeout { get; set; }

        public int AnswerCorrectnessHighlightingTimeout { get; set; }

        public int NextStepCountdownDuration { get; set; }

        public int FailedAnswerHasBeenGivenTimeout { get; set; }
    }
}
