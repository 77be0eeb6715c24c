/*
 * Settings container whose properties map to configuration keys through ConfigKey paths, grouped
 * by prefix: login options, default profile and subdivision, appearance, common settings, and
 * briefing settings for preshift questions, SMTP, proxy, backup and camera. Some properties also
 * carry localized display names from the Config resources. The registration form properties at the
 * end have no ConfigKey, so that attribute binds them to no stored key. The constructor gives
 * ExamGroups an empty sequence, so readers can enumerate it without a null check until a setter
 * assigns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calvanex.Configuration;
using Calvanex.Core.ComponentModel;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.I18N;

namespace Calvanex.Domain.LearningCenter
{
	[SettingsContainer]
    public class CalvanexConfiguration
	{
        public CalvanexConfiguration() {
            ExamGroups = Enumerable.Empty<int>();
        }

        /// <summary>
        /// RegistrationType and the other properties with LocalizedDisplayName take their labels
        /// from the Config resource type, looked up by the resource name given in the attribute.
        /// </summary>
        [LocalizedDisplayName(DisplayNameResourceType = typeof(Config), DisplayNameResourceName = "RegistrationType")]
        [ConfigKey("calvanex/config-login/registration-type")]
		public RegistrationType RegistrationType { get; set; }

        /// <summary>
        /// The entrance type and the question help types below are plain ints, and nothing in this
        /// class limits their values.
        /// </summary>
        [ConfigKey("calvanex/config-login/preshift-briefing-entrance-type")]
        public int PreshiftBriefingEntranceType { get; set; }

        [ConfigKey("calvanex/config-login/preshift-disallow-exit")]
        public bool DisallowExit { get; set; }

        [ConfigKey("calvanex/config-login/not-show-preshift-briefing-icon")]
        public bool NotShowPreshiftBriefing { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Config), DisplayNameResourceName = "ExamOnPocket")]
        [ConfigKey("calvanex/config-login/exam-on-pocket")]
        public bool ExamOnPocket { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Config), DisplayNameResourceName = "RequireGivenName")]
		[ConfigKey("calvanex/config-login/require-given-name")]
		public bool RequireGivenName { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Config), DisplayNameResourceName = "DetermineGroupsByExamPeriod")]
		[ConfigKey("calvanex/config-login/determine-group-by-exam-period")]
		public bool DetermineGroupsByExamPeriod { get; set; }

        /// <summary>
        /// The constructor's empty sequence is the starting value; the type offers no add method,
        /// so changing the groups means assigning a whole new sequence.
        /// </summary>
        [LocalizedDisplayName(DisplayNameResourceType = typeof(Config), DisplayNameResourceName = "ExamGroups")]
		[ConfigKey("calvanex/config-login/exam-groups")]
		public IEnumerable<int> ExamGroups { get; set; }

		/// <summary>
		/// Default group, profile and subdivision are int ids, and nothing here checks that they
		/// refer to an existing record.
		/// </summary>
		[ConfigKey("calvanex/config-login/default-group")]
		public int DefaultGroup { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Config), DisplayNameResourceName = "DefaultProfile")]
		[ConfigKey("calvanex/config-profile/default")]
		public int DefaultProfile { get; set; }

		[ConfigKey("calvanex/config-subdivision/default")]
		public int DefaultSubdivisionId { get; set; }

		[ConfigKey("calvanex/appearance-settings/dont-show-traffic-light-at-splash")]
		public bool DontShowTrafficLightAtSplash { get; set; }

		/// <summary>
		/// Typed int, unlike the bool DontShowTrafficLightAtSplash whose key it extends.
		/// </summary>
		[ConfigKey("calvanex/appearance-settings/dont-show-traffic-light-at-splash-4-global-system-users")]
		public int DontShowTrafficLightAtSplash4GlobalSystemUsers { get; set; }

        [ConfigKey("calvanex/appearance-settings/custom-styles")]
        public string CustomStyles { get; set; }

        [ConfigKey("calvanex/common-settings/required-worker-number")]
        public bool RequiredWorkerNumber { get; set; }

        [ConfigKey("calvanex/common-settings/allow-download-journal")]
        public bool AllowDownloadJournal { get; set; }

        [ConfigKey("calvanex/common-settings/template-download-journal")]
        public string TemplateDownloadJournal { get; set; }

        [ConfigKey("calvanex/common-settings/department")]
        public string Department { get; set; }

        [ConfigKey("calvanex/common-settings/allow-group-exam")]
        public bool AllowGroupExam { get; set; }

        /// <summary>
        /// Preshift questions and other questions each have their own help type key, so the two can
        /// be set independently.
        /// </summary>
        [ConfigKey("briefing/preshift-question-help-type")]
        public int PreshiftQuestionHelpType { get; set; }

        [ConfigKey("briefing/preshift-show-rating")]
        public bool ShowRating { get; set; }

        [ConfigKey("briefing/preshift-end-button-phrase")]
        public string EndButtonPhrase { get; set; }

        [ConfigKey("briefing/question-help-type")]
        public int QuestionHelpType { get; set; }

        [ConfigKey("briefing/unlimited-access")]
        public bool UnlimitedAccess { get; set; }

        [ConfigKey("briefing/exam-early-access-in-days")]
        public int ExamEarlyAccessInDays { get; set; }

        [ConfigKey("briefing/advert-access-in-days")]
        public int AdvertAccessInDays { get; set; }

        [ConfigKey("briefing/necessary-shift-cause")]
        public bool NecessaryShiftCause { get; set; }

        [ConfigKey("briefing/acceptable-error-count")]
        public int AcceptableErrorCount { get; set; }

        [ConfigKey("briefing/current-smtp-settings")]
        public int CurrentSmtpSettings { get; set; }

        /// <summary>
        /// The proxy settings are three separate keys, and nothing in this class ties the host and
        /// port to UseProxyServer.
        /// </summary>
        [ConfigKey("briefing/proxy-server-use")]
        public bool UseProxyServer { get; set; }

        [ConfigKey("briefing/proxy-server-host")]
        public string ProxyServerHost { get; set; }

        [ConfigKey("briefing/proxy-server-port")]
        public int ProxyServerPort { get; set; }

        [ConfigKey("briefing/use-ssl")]
        public bool UseSsl { get; set; }

        [ConfigKey("briefing/is-backup")]
        public bool IsBackup { get; set; }

        [ConfigKey("briefing/backup-process-is-started")]
        public bool BackupProcessIsStarted { get; set; }

        [ConfigKey("briefing/is-backup-settings-change")]
        public bool IsBackupSettingsChange { get; set; }

        [ConfigKey("briefing/backup-period")]
        public int BackupPeriod { get; set; }

        /// <summary>
        /// BackupTime and NextBackupDate hold DateTime.MinValue, the default for DateTime, until a
        /// value is assigned.
        /// </summary>
        [ConfigKey("briefing/backup-time")]
        public DateTime BackupTime { get; set; }

        [ConfigKey("briefing/is-backup-materials")]
        public bool IsBackupMaterials { get; set; }

        [ConfigKey("briefing/next-backup-date")]
        public DateTime NextBackupDate { get; set; }

        [ConfigKey("briefing/is-web-camera-enable")]
        public bool IsWebCameraEnable { get; set; }

        [ConfigKey("briefing/backup-removal-period")]
        public int BackupRemovalPeriod { get; set; }

        [ConfigKey("briefing/show-qr-code-for-mobile-app")]
        public bool ShowQRCodeForMobileApp { get; set; }

        // Settings the schema initializer writes and the attempt, notification and LMS code read;
        // their keys follow the neighbouring ones.
        [ConfigKey("calvanex/config-login/default-lms-group")]
        public int DefaultLmsGroup { get; set; }

        /// <summary>
        /// A Guid, so an unset value is Guid.Empty rather than null.
        /// </summary>
        [ConfigKey("calvanex/config-login/default-study-flow")]
        public Guid DefaultStudyFlow { get; set; }

        [ConfigKey("calvanex/config-login/determine-study-flows-by-exam-period")]
        public bool DetermineStudyFlowsByExamPeriod { get; set; }

        [ConfigKey("calvanex/config-login/ui-locale")]
        public string UILocale { get; set; }

        /// <summary>
        /// Written with its full namespace because no using directive imports Calvanex.Domain.Exam.
        /// </summary>
        [ConfigKey("calvanex/config-login/login-type")]
        public Calvanex.Domain.Exam.LoginType LoginType { get; set; }

        [ConfigKey("calvanex/config-profile/activation-code")]
        public string ProfileActivationCode { get; set; }

        [ConfigKey("calvanex/config-login/exam-access-type")]
        public ExamAccessType ExamAccessType { get; set; }

        /// <summary>
        /// The registration form's settings that the registration mode page shows (no stored key of their own).
        /// </summary>
        public bool RequiredRegistrationForPreparation { get; set; }

        public PreparationCourseDisplayType PreparationCourseDisplayType { get; set; }

        public bool InheritIndirectProfiles { get; set; }

        public string ProfileActivationCodeMessage { get; set; }

        public string AllowedCompaniesWhenRegistration { get; set; }

        /// <summary>
        /// The appointment, company and placement fields each have visible, required and
        /// only-from-list flags, while the SNILS and number fields have only the first two; this
        /// class does not check the flags against each other.
        /// </summary>
        public bool VisibleAppointmentField { get; set; }

        public bool RequiredFieldAppointment { get; set; }

        public bool OnlyFromListAppointment { get; set; }

        public bool VisibleCompanyField { get; set; }

        public bool RequiredFieldCompany { get; set; }

        public bool OnlyFromListCompany { get; set; }

        public bool VisiblePlacementField { get; set; }

        public bool RequiredFieldPlacement { get; set; }

        public bool OnlyFromListPlacement { get; set; }

        public bool VisibleSnilsField { get; set; }

        public bool RequiredFieldSnils { get; set; }

        public bool VisibleNumberField { get; set; }

        public bool RequiredFieldNumber { get; set; }

        /// <summary>
        /// Both hold JSON as plain strings, and this class neither parses nor validates them.
        /// </summary>
        public string VisibleEmployeeAdditionalFieldsJSON { get; set; }

        public string RequiredFieldsEmployeeAdditionalJSON { get; set; }
}
}
