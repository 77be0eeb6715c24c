/*
 * Declares permissions as short string codes grouped in nested classes, each tagged with a Display
 * attribute whose Name is a key into the I18N.Permissions resources, and keeps a registry of
 * built-in roles. DisplayName reflects once over Permissions and all its nested types, mapping
 * each code to its attribute so a code can be turned into localized text.
 * InitGlobalPermissionsInfo adds four codes to Role's global exclusion set, but only in
 * KnowledgeControl mode. RolesCatalogue builds one instance of each built-in role on first use and
 * keys it by Role.Id, and IntegratedRolesProvider answers lookups from that dictionary.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Common.Security;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Common;
using Calvanex.Domain.Catalogue.Security.IntegratedRoles;
using JALNOTIX.Core.Initialization;

namespace Calvanex.Domain.Catalogue.Security
{
    /// <summary>
    /// Codes are compared as strings, and the position of a constant in the file means nothing; for
    /// example "2Z" is declared between "1X" and "1Y". Each code must be unique across Permissions
    /// and every nested class, because DisplayName adds them all to one dictionary keyed by value.
    /// A repeated code makes DisplayName's static constructor throw, and then every later
    /// DisplayName call fails with TypeInitializationException. Check all groups before picking a
    /// new code.
    /// </summary>
    public static class Permissions
    {
        /// <summary>
        /// ResourceType plus Name makes DisplayAttribute.GetName look up a resource property with
        /// that name in I18N.Permissions. With nameof, the key follows the member name; a string
        /// literal, as in several groups below, can differ from the member name.
        /// </summary>
        [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(ExamSettings))]
        public const string ExamSettings = "0";

        [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(Profiles))]
        public const string Profiles = "1";

        [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(Normative))]
        public const string Normative = "2";

        [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(Competition))]
        public const string Competition = "3";

        [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(ViewAndEditActivationCode))]
        public const string ViewAndEditActivationCode = "2S";

        /// <summary>
        /// The call reads CalvanexProductInfo.Mode at the time it runs, so the exclusions depend on
        /// the mode in effect then.
        /// </summary>
        public static void InitGlobalPermissionsInfo()
        {
            // In any mode other than KnowledgeControl the method returns without adding anything.
            if (CalvanexProductInfo.Mode != CalvanexProductMode.KnowledgeControl) return;

            // The four codes excluded here are "F" (Ldap.ManageLdapPermissionRules), "1K"
            // (LocalCluster.UserCourses.Share), "E" (Ldap.ManageLdapSchemas) and "M"
            // (Admin.LmsIntegration).
            Role.GlobalExcludedPermissions.Add(Permissions.Admin.Ldap.ManageLdapPermissionRules);
            Role.GlobalExcludedPermissions.Add(Permissions.LocalCluster.UserCourses.Share);
            Role.GlobalExcludedPermissions.Add(Permissions.Admin.Ldap.ManageLdapSchemas);
            Role.GlobalExcludedPermissions.Add(Permissions.Admin.LmsIntegration);
        }

        /// <summary>
        /// The static constructor fills the map once, before the first GetDisplayName call.
        /// </summary>
        public static class DisplayName
        {
            /// <summary>
            /// Maps each permission code to the Display attribute on the field that declares it.
            /// </summary>
            private static readonly System.Collections.Generic.IDictionary<string, DisplayAttribute> _map;

            static DisplayName()
            {
                _map = new System.Collections.Generic.Dictionary<string, DisplayAttribute>();
                // The scan also reaches this DisplayName class, because it is a public nested type
                // of Permissions. Its only field, _map, is private, so it adds nothing. A public
                // field added here would be scanned too.
                var fields = GetAllFields(typeof(Permissions));
                foreach (var fi in fields)
                {
                    // GetValue(null) reads a static value, so every public field in the scanned
                    // classes must be static (const here). For a string constant, ToString returns
                    // the code itself.
                    var value = fi.GetValue(null);
                    // GetCustomAttribute returns null when a field has no Display attribute. That
                    // null would be stored and then dereferenced by GetDisplayName, so every
                    // permission field needs the attribute.
                    var display = (DisplayAttribute)System.Attribute.GetCustomAttribute(fi, typeof(DisplayAttribute));
                    // The key is the field's value, not its name. Monitoring.StudyFlow "18",
                    // CurrentActivity.StudyFlow "1C" and Protocol.StudyFlow "1E" share a name but
                    // do not collide.
                    _map.Add(value.ToString(), display);
                }
            }

            /// <summary>
            /// Returns null for a code that is not declared. Otherwise DisplayAttribute.GetName
            /// returns the localized resource text. For example, "C" finds the Activation field,
            /// whose Name is "AdminActivation", and returns the I18N.Permissions.AdminActivation
            /// string.
            /// </summary>
            public static string GetDisplayName(string permission)
            {
                // A null permission makes ContainsKey throw ArgumentNullException instead of
                // returning null.
                if (!_map.ContainsKey(permission)) return null;
                return _map[permission].GetName();
            }

            /// <summary>
            /// Collects fields depth-first, with a type's own fields before those of its nested
            /// types. Type.GetFields() and GetNestedTypes() without binding flags return public
            /// members only. Non-static nested classes such as Admin.Ldap are scanned the same way
            /// as static ones.
            /// </summary>
            private static System.Collections.Generic.IEnumerable<System.Reflection.FieldInfo> GetAllFields(System.Type type)
            {
                var list = new System.Collections.Generic.List<System.Reflection.FieldInfo>(type.GetFields());
                foreach (var nested in type.GetNestedTypes())
                    list.AddRange(GetAllFields(nested));
                return list;
            }
        }

        public static class Admin
        {
            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(AdminAccessLevels))]
            public const string AdminAccessLevels = "A";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(ViewSecurityEventLog))]
            public const string ViewSecurityEventLog = "B";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminActivation")]
            public const string Activation = "C";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminUserSettings")]
            public const string UserSettings = "H";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminProcessingPersonalData")]
            public const string ProcessingPersonalDataSettings = "3H";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminImportData")]
            public const string ImportData = "I";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminLmsIntegration")]
            public const string LmsIntegration = "M";

            public static class Backup
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminBackupCreateAndRestore")]
                public const string CreateAndRestore = "D";
            }

            /// <summary>
            /// Ldap, SmtpSettings, MonitoringServiceSettings, ProxyServerSettings and AuthScheme
            /// are plain classes rather than static ones. Since the scan and callers only read
            /// their constants, they behave like the static groups.
            /// </summary>
            public class Ldap
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminLdapManageLdapSchemas")]
                public const string ManageLdapSchemas = "E";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminLdapManageLdapPermissionRules")]
                public const string ManageLdapPermissionRules = "F";
            }

            public class SmtpSettings
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminSmtpSettings")]
                public const string ManageSmtpSettings = "G";
            }

            public class MonitoringServiceSettings
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminMonitoringServiceSettings")]
                public const string ManageMonitoringServiceSettings = "J";
            }

            public class ProxyServerSettings
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminProxyServerSettings")]
                public const string ManageProxyServerSettings = "K";
            }

            public static class Materials
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "AdminMaterialsSwitch")]
                public const string Switch = "6";
            }

            public static class Users
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(AdminSystemUsers))]
                public const string AdminSystemUsers = "7";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(AdminAllNodesUsers))]
                public const string AdminAllNodesUsers = "8";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(CanChangeAuthMethod))]
                public const string CanChangeAuthMethod = "9";
            }

            public class AuthScheme
            {
                /// <summary>
                /// "NotUsed" is used as the display key by "L", "4" and "5". The map is keyed by
                /// code, so all three resolve to the same text.
                /// </summary>
                [Display(ResourceType = typeof(I18N.Permissions), Name = "NotUsed")]
                public const string Switch = "L";
            }

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(ShowNodeName))]
            public const string ShowNodeName = "N";
        }

        public static class About
        {
            [Display(ResourceType = typeof(I18N.Permissions), Name = "NotUsed")]
            public const string Client = "4";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "NotUsed")]
            public const string Server = "5";
        }

        public static class Briefings
        {
            public static class Intro
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "BriefingsIntroManage")]
                public const string Manage = "2J";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "BriefingsIntroViewResults")]
                public const string ViewResults = "2K";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(CoursesTreeInfoOfBriefingIntroMaterials))]
                public const string CoursesTreeInfoOfBriefingIntroMaterials = "2R";
            }
        }

        public static class Courses
        {
            [Display(ResourceType = typeof(I18N.Permissions), Name = "CoursesDeleteTickets")]
            public const string DeleteTickets = "O";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "CoursesViewTickets")]
            public const string ViewTickets = "P";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(TreeInfoOfCoursesInfo))]
            public const string TreeInfoOfCoursesInfo = "Q";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(RESTGetCourses))]
            public const string RESTGetCourses = "2M";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(CoursesTreeInfoOfProfile))]
            public const string CoursesTreeInfoOfProfile = "2N";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(CoursesTreeInfoOfPreparationResult))]
            public const string CoursesTreeInfoOfPreparationResult = "2P";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(CoursesTreeInfoOfGenerationTests))]
            public const string CoursesTreeInfoOfGenerationTests = "2Q";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(ManageSubscription))]
            public const string ManageSubscription = "R";
        }


        public static class KnowledgeControl
        {
            /// <summary>
            /// The full name is Permissions.KnowledgeControl.Courses, which is separate from the
            /// top-level Permissions.Courses. Inside KnowledgeControl, the short name Courses
            /// refers to this class.
            /// </summary>
            public static class Courses
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlCoursesReadActivity")]
                public const string ReadActivity = "V";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlCoursesReadProtocol")]
                public const string ReadProtocol = "W";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlCoursesReadV2")]
                public const string ReadV2 = "X";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlCoursesWrite")]
                public const string Write = "Y";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlCoursesViewResults")]
                public const string ViewResults = "Z";
            }

            public static class Monitoring
            {
                /// <summary>
                /// The resource key "KnowledgeControlProfilesArchive" does not match the member
                /// name, so renaming the member does not change its display text.
                /// </summary>
                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlProfilesArchive")]
                public const string ProfileArchive = "10";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlProtocolNumerators")]
                public const string ProtocolNumerators = "11";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlPrepareResults")]
                public const string PrepareResults = "12";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlPreparationMonitoring")]
                public const string PreparationMonitoring = "13";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlStudyFlowsMonitoring")]
                public const string StudyFlowsMonitoring = "15";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(KnowledgeControlReasonMonitoring))]
                public const string KnowledgeControlReasonMonitoring = "16";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "MonitoringView")]
                public const string View = "17";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(StudyFlow))]
                public const string StudyFlow = "18";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(CheckboxOnlyUnscheduledProfiles))]
                public const string CheckboxOnlyUnscheduledProfiles = "19";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(ProfileTags))]
                public const string ProfileTags = "1A";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(AppointmentTable))]
                public const string AppointmentTable = "1B";

                [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(ProfileArchiveAndProtocolEditData))]
                public const string ProfileArchiveAndProtocolEditData = "31";

                public static class CurrentActivity
                {
                    [Display(ResourceType = typeof(I18N.Permissions), Name = "CurrentActivityStudyFlow")]
                    public const string StudyFlow = "1C";

                    [Display(ResourceType = typeof(I18N.Permissions), Name = "CurrentActivityExamArea")]
                    public const string ExamArea = "1D";
                }

                public static class Protocol
                {
                    [Display(ResourceType = typeof(I18N.Permissions), Name = "ProtocolStudyFlow")]
                    public const string StudyFlow = "1E";
                }
            }

            public static class Profiles
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlProfilesScheduleMove")]
                public const string ScheduleMove = "S";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlProfilesFinishProfiles")]
                public const string FinishProfiles = "T";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "KnowledgeControlProfilesDeleteResults")]
                public const string DeleteResults = "U";
            }
        }

        public static class LocalCluster
        {
            public static class Nodes
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "LocalClusterNodesManage")]
                public const string Manage = "1F";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "LocalClusterNodesStartStop")]
                public const string StartStop = "1G";

                [Display(ResourceType = typeof(I18N.Permissions), Name = "LocalClusterNodesAdminCluster")]
                public const string AdminCluster = "1H";
            }

            public static class UserCourses
            {
                [Display(ResourceType = typeof(I18N.Permissions), Name = "LocalClusterUserCoursesShare")]
                public const string Share = "1K";
            }
        }

        public static class Registration
        {
            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationCommissions")]
            public const string Commissions = "1L";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationCompanies")]
            public const string Companies = "1M";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationEmployees")]
            public const string Employees = "1N";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationGroups")]
            public const string Groups = "1O";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationPositions")]
            public const string Positions = "1P";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationPlacements")]
            public const string Placements = "1Q";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationStudyFlows")]
            public const string StudyFlows = "1R";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationLdapOperations")]
            public const string LdapOperations = "1S";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationTransferEmployees")]
            public const string TransferEmployees = "1T";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationDeleteEmployees")]
            public const string DeleteEmployees = "1U";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationPrint")]
            public const string Print = "1V";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationStudyFlowsInEmployeePage")]
            public const string StudyFlowsInEmployeePage = "1W";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationDisplayKnowledgeControlReasonInEmployeePage")]
            public const string DisplayKnowledgeControlReasonInEmployeePage = "1X";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationEditKnowledgeControlReasonInEmployeePage")]
            public const string EditKnowledgeControlReasonInEmployeePage = "2Z";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationTransferProfilesInEmployeeEdit")]
            public const string TransferProfilesInEmployeeEdit = "1Y";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationAuthSchemesFilter")]
            public const string AuthSchemesFilter = "1Z";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationEditVerifiedEmployees")]
            public const string EditVerifiedEmployees = "20";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(DisplayInheritIndirectProfilesInEmployeeEdit))]
            public const string DisplayInheritIndirectProfilesInEmployeeEdit = "21";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(EditInheritIndirectProfilesInEmployeeEdit))]
            public const string EditInheritIndirectProfilesInEmployeeEdit = "30";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "RegistrationStudyFlowsDelete")]
            public const string StudyFlowsDelete = "22";
        }

        public static class Reports
        {
            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageProfilesReportTemplates")]
            public const string ManageProfilesReportTemplates = "23";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsMonitoringReportTemplates")]
            public const string MonitoringReportTemplates = "24";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageProtocolTemplates")]
            public const string ManageProtocolTemplates = "25";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageProtocolReportTemplates")]
            public const string ManageProtocolReportTemplates = "26";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageReportTemplates")]
            public const string ManageReportTemplates = "27";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageProfilesProtocolTemplates")]
            public const string ManageProfilesProtocolTemplates = "28";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageProfileArchiveTemplates")]
            public const string ManageProfileArchiveTemplates = "29";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageProtocolTemplatesEA")]
            public const string ManageProtocolTemplatesEA = "2A";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManagePrepareResultsTemplates")]
            public const string ManagePrepareResultsTemplates = "2B";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManagePreparationMonitoringTemplates")]
            public const string ManagePreparationMonitoringTemplates = "2C";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageStudyFlowsTemplates")]
            public const string ManageStudyFlowsTemplates = "2D";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsManageBriefingJournalTemplates")]
            public const string ManageBriefingJournalTemplates = "2E";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "ReportsShowRefReportTemplates")]
            public const string ShowRefReportTemplates = "2F";
        }

        public static class UserCourses
        {
            [Display(ResourceType = typeof(I18N.Permissions), Name = "UserCoursesCreate")]
            public const string Create = "2G";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "UserCoursesRemove")]
            public const string Remove = "2W";
        }

        public static class UserTests
        {
            [Display(ResourceType = typeof(I18N.Permissions), Name = "UserTestsGenerate")]
            public const string Generate = "2H";

            [Display(ResourceType = typeof(I18N.Permissions), Name = "UserTestsManageCategories")]
            public const string ManageCategories = "2I";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(UserCourseTestsRemove))]
            public const string UserCourseTestsRemove = "2X";

            [Display(ResourceType = typeof(I18N.Permissions), Name = nameof(UserNormativeTestsRemove))]
            public const string UserNormativeTestsRemove = "2Y";
        }
    }

    public class IntegratedRolesProvider : IRolesProvider
    {
        /// <summary>
        /// An id that is not registered gives null. A null id makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public Role GetById(string id)
        {
            Role role;
            if (!RolesCatalogue.Roles.TryGetValue(id, out role)) return null;
            return role;
        }

        public System.Collections.Generic.IEnumerable<Role> GetAll()
        {
            // Dictionary.Values is a live view, so it shows roles added later through
            // RolesCatalogue.Add. Adding while it is being enumerated makes the enumeration throw
            // InvalidOperationException.
            return RolesCatalogue.Roles.Values;
        }

        /// <summary>
        /// An iterator: nothing is looked up until it is enumerated, and each enumeration looks the
        /// ids up again. Unknown ids are skipped, repeated ids yield the same Role instance again,
        /// and output follows the order of ids. For example,
        /// GetMany("ContractorTechnicalSpecialist", "missing") yields one role.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Role> GetMany(params string[] ids)
        {
            foreach (var id in ids)
            {
                Role role = GetById(id);
                if (role != null) yield return role;
            }
        }
    }

    /// <summary>
    /// One dictionary shared by the whole process and filled by the static constructor on first
    /// access. Each Role instance is shared by every caller that looks it up.
    /// </summary>
    public static class RolesCatalogue
    {
        private static readonly System.Collections.Generic.IDictionary<string, Role> _roles;

        /// <summary>
        /// Each Add&lt;T&gt; calls the role's parameterless constructor, which must set Id before
        /// Add reads it. If two roles share an Id, or an Id is null, this constructor throws and
        /// RolesCatalogue fails with TypeInitializationException on every use. Dictionary does not
        /// guarantee the enumeration order of Roles.Values, so it need not match this list.
        /// </summary>
        static RolesCatalogue()
        {
            _roles = new System.Collections.Generic.Dictionary<string, Role>();
            Add<AdminMetaRole>();
            Add<ClusterAdminMetaRole>();
            Add<ClusterManagerRole>();
            Add<CourseCreatorRole>();
            Add<ExamPlannerRole>();
            Add<GlobalAuthManagerRole>();
            Add<LocalUserManagerRole>();
            Add<MaterialsManagerRole>();
            Add<MaterialsSharingManagerRole>();
            Add<ReportsEditorRole>();
            Add<ResultsEditorRole>();
            Add<ResultsViewerRole>();
            Add<SystemManagerRole>();
            Add<TeacherMetaRole>();
            Add<BackupManager>();
            Add<CompetitionManagerRole>();
            Add<ResponsibleForEvaluationToolRole>();
            Add<ResponsibleForTestingRole>();
            Add<ResponsibleForProcessingTestResultsRole>();
            // The constructor of ContractorTechnicalSpecialistRole sets Id to its RoleId, so the
            // role is stored under "ContractorTechnicalSpecialist".
            Add<ContractorTechnicalSpecialistRole>();
            Add<ManageSubscriptionRole>();
            Add<LmsIntegrationManagerRole>();
            Add<LearningCenterSpecialistRole>();
        }

        /// <summary>
        /// The new() constraint lets the catalogue build the role itself. Because the method is
        /// public, other code can register more roles after the built-in ones.
        /// </summary>
        public static void Add<T>() where T : Role, new()
        {
            Add(new T());
        }

        public static void Add(Role role)
        {
            // Dictionary.Add throws ArgumentException on a duplicate Id, so a role cannot silently
            // replace a registered one.
            _roles.Add(role.Id, role);
        }

        /// <summary>
        /// Returns the dictionary itself, so callers can add or remove entries directly without
        /// going through Add.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, Role> Roles
        {
            get { return _roles; }
        }
    }
}
