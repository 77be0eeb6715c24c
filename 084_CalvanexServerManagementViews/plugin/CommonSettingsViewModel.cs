/*
 * Plain property bag with no logic, mostly bools and ints that stay false and 0 until the caller
 * or the model binder sets them.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The common settings of the system: exams, briefings, journals and the splash screen.
    /// </summary>
    public class CommonSettingsViewModel
    {
        public bool CanEditSettings { get; set; }

        public bool RequiredWorkerNumber { get; set; }

        public bool AllowDownloadJournal { get; set; }

        /// <summary>
        /// SelectListItem sequence for an MVC drop-down; TemplateDownloadJournal is a separate
        /// string, so nothing here ties the two together.
        /// </summary>
        public IEnumerable<SelectListItem> AllJournals { get; set; }

        public string TemplateDownloadJournal { get; set; }

        public string Department { get; set; }

        /// <summary>
        /// This property shares its name with its type, as EntranceType and
        /// PreshiftQuestionHelpType do; C# resolves such a name by context, so both type and
        /// property stay usable here.
        /// </summary>
        public QuestionHelpType QuestionHelpType { get; set; }

        public bool UnlimitedAccess { get; set; }

        /// <summary>
        /// Day counts held as ints, 0 when unset.
        /// </summary>
        public int ExamEarlyAccessInDays { get; set; }

        public int AdvertAccessInDays { get; set; }

        public bool NecessaryShiftCause { get; set; }

        public int AcceptableErrorCount { get; set; }

        public bool AllowGroupExam { get; set; }

        public bool ShowQRCodeForMobileApp { get; set; }

        public EntranceType EntranceType { get; set; }

        public PreshiftQuestionHelpType PreshiftQuestionHelpType { get; set; }

        public bool NotShowPreshiftBriefing { get; set; }

        public bool ShowRating { get; set; }

        public string EndButtonPhrase { get; set; }

        public bool DontShowTrafficLightAtSplash { get; set; }

        public bool DontShowTrafficLightAtSplash4GlobalSystemUsers { get; set; }

        public bool IsWebCameraEnable { get; set; }

        public string CustomStyles { get; set; }
    }
}
