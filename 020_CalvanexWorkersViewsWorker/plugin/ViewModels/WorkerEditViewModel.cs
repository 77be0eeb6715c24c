using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Workers.ViewModels
{
    /// <summary>
    /// Worker/Index, Edit and the briefing dialogs: the worker the form shows and posts (its
    /// subdivision, professions, profiles and work shift as the form's fields), the filter's lists and
    /// the separators of the lists the scripts split.
    /// </summary>
    public class WorkerEditViewModel
    {
        public Worker Worker { get; set; }

        public int? SubdivisionId { get; set; }

        public string PrimaryProfession { get; set; }

        public string ProfessionsList { get; set; }

        public string ProfilesList { get; set; }

        public string WorkShift { get; set; }

        public bool RequiredWorkerNumber { get; set; }

        public bool IsIntegrationEnabled { get; set; }

        public bool IsGlobal { get; set; }

        public SelectList AllSubdivisions { get; set; }

        public SelectList AllWorkShifts { get; set; }

        public SelectList ProfilesSelList { get; set; }

        public string ListSeparator { get; set; }

        public string BriefingsListSeparator { get; set; }

        public string InstructionsListSeparator { get; set; }
    }
}
