namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   Permissions.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Permissions {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Permissions() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.Permissions", typeof(Permissions).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AdminAccessLevels {
            get {
                return ResourceManager.GetString("AdminAccessLevels", resourceCulture);
            }
        }

        public static string AdminActivation {
            get {
                return ResourceManager.GetString("AdminActivation", resourceCulture);
            }
        }

        public static string AdminAllNodesUsers {
            get {
                return ResourceManager.GetString("AdminAllNodesUsers", resourceCulture);
            }
        }

        public static string AdminBackupCreateAndRestore {
            get {
                return ResourceManager.GetString("AdminBackupCreateAndRestore", resourceCulture);
            }
        }

        public static string AdminImportData {
            get {
                return ResourceManager.GetString("AdminImportData", resourceCulture);
            }
        }

        public static string AdminLdapManageLdapPermissionRules {
            get {
                return ResourceManager.GetString("AdminLdapManageLdapPermissionRules", resourceCulture);
            }
        }

        public static string AdminLdapManageLdapSchemas {
            get {
                return ResourceManager.GetString("AdminLdapManageLdapSchemas", resourceCulture);
            }
        }

        public static string AdminLmsIntegration {
            get {
                return ResourceManager.GetString("AdminLmsIntegration", resourceCulture);
            }
        }

        public static string AdminMaterialsSwitch {
            get {
                return ResourceManager.GetString("AdminMaterialsSwitch", resourceCulture);
            }
        }

        public static string AdminMonitoringServiceSettings {
            get {
                return ResourceManager.GetString("AdminMonitoringServiceSettings", resourceCulture);
            }
        }

        public static string AdminProcessingPersonalData {
            get {
                return ResourceManager.GetString("AdminProcessingPersonalData", resourceCulture);
            }
        }

        public static string AdminProxyServerSettings {
            get {
                return ResourceManager.GetString("AdminProxyServerSettings", resourceCulture);
            }
        }

        public static string AdminSmtpSettings {
            get {
                return ResourceManager.GetString("AdminSmtpSettings", resourceCulture);
            }
        }

        public static string AdminSystemUsers {
            get {
                return ResourceManager.GetString("AdminSystemUsers", resourceCulture);
            }
        }

        public static string AdminUserSettings {
            get {
                return ResourceManager.GetString("AdminUserSettings", resourceCulture);
            }
        }

        public static string AppointmentTable {
            get {
                return ResourceManager.GetString("AppointmentTable", resourceCulture);
            }
        }

        public static string BriefingsIntroManage {
            get {
                return ResourceManager.GetString("BriefingsIntroManage", resourceCulture);
            }
        }

        public static string BriefingsIntroViewResults {
            get {
                return ResourceManager.GetString("BriefingsIntroViewResults", resourceCulture);
            }
        }

        public static string CanChangeAuthMethod {
            get {
                return ResourceManager.GetString("CanChangeAuthMethod", resourceCulture);
            }
        }

        public static string CheckboxOnlyUnscheduledProfiles {
            get {
                return ResourceManager.GetString("CheckboxOnlyUnscheduledProfiles", resourceCulture);
            }
        }

        public static string Competition {
            get {
                return ResourceManager.GetString("Competition", resourceCulture);
            }
        }

        public static string CoursesDeleteTickets {
            get {
                return ResourceManager.GetString("CoursesDeleteTickets", resourceCulture);
            }
        }

        public static string CoursesTreeInfoOfBriefingIntroMaterials {
            get {
                return ResourceManager.GetString("CoursesTreeInfoOfBriefingIntroMaterials", resourceCulture);
            }
        }

        public static string CoursesTreeInfoOfGenerationTests {
            get {
                return ResourceManager.GetString("CoursesTreeInfoOfGenerationTests", resourceCulture);
            }
        }

        public static string CoursesTreeInfoOfPreparationResult {
            get {
                return ResourceManager.GetString("CoursesTreeInfoOfPreparationResult", resourceCulture);
            }
        }

        public static string CoursesTreeInfoOfProfile {
            get {
                return ResourceManager.GetString("CoursesTreeInfoOfProfile", resourceCulture);
            }
        }

        public static string CoursesViewTickets {
            get {
                return ResourceManager.GetString("CoursesViewTickets", resourceCulture);
            }
        }

        public static string CurrentActivityExamArea {
            get {
                return ResourceManager.GetString("CurrentActivityExamArea", resourceCulture);
            }
        }

        public static string CurrentActivityStudyFlow {
            get {
                return ResourceManager.GetString("CurrentActivityStudyFlow", resourceCulture);
            }
        }

        public static string DisplayInheritIndirectProfilesInEmployeeEdit {
            get {
                return ResourceManager.GetString("DisplayInheritIndirectProfilesInEmployeeEdit", resourceCulture);
            }
        }

        public static string EditInheritIndirectProfilesInEmployeeEdit {
            get {
                return ResourceManager.GetString("EditInheritIndirectProfilesInEmployeeEdit", resourceCulture);
            }
        }

        public static string ExamSettings {
            get {
                return ResourceManager.GetString("ExamSettings", resourceCulture);
            }
        }

        public static string KnowledgeControlCoursesReadActivity {
            get {
                return ResourceManager.GetString("KnowledgeControlCoursesReadActivity", resourceCulture);
            }
        }

        public static string KnowledgeControlCoursesReadProtocol {
            get {
                return ResourceManager.GetString("KnowledgeControlCoursesReadProtocol", resourceCulture);
            }
        }

        public static string KnowledgeControlCoursesReadV2 {
            get {
                return ResourceManager.GetString("KnowledgeControlCoursesReadV2", resourceCulture);
            }
        }

        public static string KnowledgeControlCoursesViewResults {
            get {
                return ResourceManager.GetString("KnowledgeControlCoursesViewResults", resourceCulture);
            }
        }

        public static string KnowledgeControlCoursesWrite {
            get {
                return ResourceManager.GetString("KnowledgeControlCoursesWrite", resourceCulture);
            }
        }

        public static string KnowledgeControlPreparationMonitoring {
            get {
                return ResourceManager.GetString("KnowledgeControlPreparationMonitoring", resourceCulture);
            }
        }

        public static string KnowledgeControlPrepareResults {
            get {
                return ResourceManager.GetString("KnowledgeControlPrepareResults", resourceCulture);
            }
        }

        public static string KnowledgeControlProfilesArchive {
            get {
                return ResourceManager.GetString("KnowledgeControlProfilesArchive", resourceCulture);
            }
        }

        public static string KnowledgeControlProfilesDeleteResults {
            get {
                return ResourceManager.GetString("KnowledgeControlProfilesDeleteResults", resourceCulture);
            }
        }

        public static string KnowledgeControlProfilesFinishProfiles {
            get {
                return ResourceManager.GetString("KnowledgeControlProfilesFinishProfiles", resourceCulture);
            }
        }

        public static string KnowledgeControlProfilesScheduleMove {
            get {
                return ResourceManager.GetString("KnowledgeControlProfilesScheduleMove", resourceCulture);
            }
        }

        public static string KnowledgeControlProtocolNumerators {
            get {
                return ResourceManager.GetString("KnowledgeControlProtocolNumerators", resourceCulture);
            }
        }

        public static string KnowledgeControlReasonMonitoring {
            get {
                return ResourceManager.GetString("KnowledgeControlReasonMonitoring", resourceCulture);
            }
        }

        public static string KnowledgeControlStudyFlowsMonitoring {
            get {
                return ResourceManager.GetString("KnowledgeControlStudyFlowsMonitoring", resourceCulture);
            }
        }

        public static string LocalClusterNodesAdminCluster {
            get {
                return ResourceManager.GetString("LocalClusterNodesAdminCluster", resourceCulture);
            }
        }

        public static string LocalClusterNodesManage {
            get {
                return ResourceManager.GetString("LocalClusterNodesManage", resourceCulture);
            }
        }

        public static string LocalClusterNodesStartStop {
            get {
                return ResourceManager.GetString("LocalClusterNodesStartStop", resourceCulture);
            }
        }

        public static string LocalClusterUserCoursesShare {
            get {
                return ResourceManager.GetString("LocalClusterUserCoursesShare", resourceCulture);
            }
        }

        public static string ManageSubscription {
            get {
                return ResourceManager.GetString("ManageSubscription", resourceCulture);
            }
        }

        public static string MonitoringView {
            get {
                return ResourceManager.GetString("MonitoringView", resourceCulture);
            }
        }

        public static string Normative {
            get {
                return ResourceManager.GetString("Normative", resourceCulture);
            }
        }

        public static string NotUsed {
            get {
                return ResourceManager.GetString("NotUsed", resourceCulture);
            }
        }

        public static string ProfileArchiveAndProtocolEditData {
            get {
                return ResourceManager.GetString("ProfileArchiveAndProtocolEditData", resourceCulture);
            }
        }

        public static string ProfileTags {
            get {
                return ResourceManager.GetString("ProfileTags", resourceCulture);
            }
        }

        public static string Profiles {
            get {
                return ResourceManager.GetString("Profiles", resourceCulture);
            }
        }

        public static string ProtocolStudyFlow {
            get {
                return ResourceManager.GetString("ProtocolStudyFlow", resourceCulture);
            }
        }

        public static string RESTGetCourses {
            get {
                return ResourceManager.GetString("RESTGetCourses", resourceCulture);
            }
        }

        public static string RegistrationAuthSchemesFilter {
            get {
                return ResourceManager.GetString("RegistrationAuthSchemesFilter", resourceCulture);
            }
        }

        public static string RegistrationCommissions {
            get {
                return ResourceManager.GetString("RegistrationCommissions", resourceCulture);
            }
        }

        public static string RegistrationCompanies {
            get {
                return ResourceManager.GetString("RegistrationCompanies", resourceCulture);
            }
        }

        public static string RegistrationDeleteEmployees {
            get {
                return ResourceManager.GetString("RegistrationDeleteEmployees", resourceCulture);
            }
        }

        public static string RegistrationDisplayKnowledgeControlReasonInEmployeePage {
            get {
                return ResourceManager.GetString("RegistrationDisplayKnowledgeControlReasonInEmployeePage", resourceCulture);
            }
        }

        public static string RegistrationEditKnowledgeControlReasonInEmployeePage {
            get {
                return ResourceManager.GetString("RegistrationEditKnowledgeControlReasonInEmployeePage", resourceCulture);
            }
        }

        public static string RegistrationEditVerifiedEmployees {
            get {
                return ResourceManager.GetString("RegistrationEditVerifiedEmployees", resourceCulture);
            }
        }

        public static string RegistrationEmployees {
            get {
                return ResourceManager.GetString("RegistrationEmployees", resourceCulture);
            }
        }

        public static string RegistrationGroups {
            get {
                return ResourceManager.GetString("RegistrationGroups", resourceCulture);
            }
        }

        public static string RegistrationLdapOperations {
            get {
                return ResourceManager.GetString("RegistrationLdapOperations", resourceCulture);
            }
        }

        public static string RegistrationPlacements {
            get {
                return ResourceManager.GetString("RegistrationPlacements", resourceCulture);
            }
        }

        public static string RegistrationPositions {
            get {
                return ResourceManager.GetString("RegistrationPositions", resourceCulture);
            }
        }

        public static string RegistrationPrint {
            get {
                return ResourceManager.GetString("RegistrationPrint", resourceCulture);
            }
        }

        public static string RegistrationStudyFlows {
            get {
                return ResourceManager.GetString("RegistrationStudyFlows", resourceCulture);
            }
        }

        public static string RegistrationStudyFlowsDelete {
            get {
                return ResourceManager.GetString("RegistrationStudyFlowsDelete", resourceCulture);
            }
        }

        public static string RegistrationStudyFlowsInEmployeePage {
            get {
                return ResourceManager.GetString("RegistrationStudyFlowsInEmployeePage", resourceCulture);
            }
        }

        public static string RegistrationTransferEmployees {
            get {
                return ResourceManager.GetString("RegistrationTransferEmployees", resourceCulture);
            }
        }

        public static string RegistrationTransferProfilesInEmployeeEdit {
            get {
                return ResourceManager.GetString("RegistrationTransferProfilesInEmployeeEdit", resourceCulture);
            }
        }

        public static string ReportsManageBriefingJournalTemplates {
            get {
                return ResourceManager.GetString("ReportsManageBriefingJournalTemplates", resourceCulture);
            }
        }

        public static string ReportsManagePreparationMonitoringTemplates {
            get {
                return ResourceManager.GetString("ReportsManagePreparationMonitoringTemplates", resourceCulture);
            }
        }

        public static string ReportsManagePrepareResultsTemplates {
            get {
                return ResourceManager.GetString("ReportsManagePrepareResultsTemplates", resourceCulture);
            }
        }

        public static string ReportsManageProfileArchiveTemplates {
            get {
                return ResourceManager.GetString("ReportsManageProfileArchiveTemplates", resourceCulture);
            }
        }

        public static string ReportsManageProfilesProtocolTemplates {
            get {
                return ResourceManager.GetString("ReportsManageProfilesProtocolTemplates", resourceCulture);
            }
        }

        public static string ReportsManageProfilesReportTemplates {
            get {
                return ResourceManager.GetString("ReportsManageProfilesReportTemplates", resourceCulture);
            }
        }

        public static string ReportsManageProtocolReportTemplates {
            get {
                return ResourceManager.GetString("ReportsManageProtocolReportTemplates", resourceCulture);
            }
        }

        public static string ReportsManageProtocolTemplates {
            get {
                return ResourceManager.GetString("ReportsManageProtocolTemplates", resourceCulture);
            }
        }

        public static string ReportsManageProtocolTemplatesEA {
            get {
                return ResourceManager.GetString("ReportsManageProtocolTemplatesEA", resourceCulture);
            }
        }

        public static string ReportsManageReportTemplates {
            get {
                return ResourceManager.GetString("ReportsManageReportTemplates", resourceCulture);
            }
        }

        public static string ReportsManageStudyFlowsTemplates {
            get {
                return ResourceManager.GetString("ReportsManageStudyFlowsTemplates", resourceCulture);
            }
        }

        public static string ReportsMonitoringReportTemplates {
            get {
                return ResourceManager.GetString("ReportsMonitoringReportTemplates", resourceCulture);
            }
        }

        public static string ReportsShowRefReportTemplates {
            get {
                return ResourceManager.GetString("ReportsShowRefReportTemplates", resourceCulture);
            }
        }

        public static string ShowNodeName {
            get {
                return ResourceManager.GetString("ShowNodeName", resourceCulture);
            }
        }

        public static string StudyFlow {
            get {
                return ResourceManager.GetString("StudyFlow", resourceCulture);
            }
        }

        public static string TreeInfoOfCoursesInfo {
            get {
                return ResourceManager.GetString("TreeInfoOfCoursesInfo", resourceCulture);
            }
        }

        public static string UserCourseTestsRemove {
            get {
                return ResourceManager.GetString("UserCourseTestsRemove", resourceCulture);
            }
        }

        public static string UserCoursesCreate {
            get {
                return ResourceManager.GetString("UserCoursesCreate", resourceCulture);
            }
        }

        public static string UserCoursesRemove {
            get {
                return ResourceManager.GetString("UserCoursesRemove", resourceCulture);
            }
        }

        public static string UserNormativeTestsRemove {
            get {
                return ResourceManager.GetString("UserNormativeTestsRemove", resourceCulture);
            }
        }

        public static string UserTestsGenerate {
            get {
                return ResourceManager.GetString("UserTestsGenerate", resourceCulture);
            }
        }

        public static string UserTestsManageCategories {
            get {
                return ResourceManager.GetString("UserTestsManageCategories", resourceCulture);
            }
        }

        public static string ViewAndEditActivationCode {
            get {
                return ResourceManager.GetString("ViewAndEditActivationCode", resourceCulture);
            }
        }

        public static string ViewSecurityEventLog {
            get {
                return ResourceManager.GetString("ViewSecurityEventLog", resourceCulture);
            }
        }
    }
}
