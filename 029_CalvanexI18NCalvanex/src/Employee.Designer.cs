namespace Calvanex.I18N.Calvanex {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан программой StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Employee {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Employee() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Employee", typeof(Employee).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   подстановок ресурсов с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AbsenceDateInvalid {
            get {
                return ResourceManager.GetString("AbsenceDateInvalid", resourceCulture);
            }
        }
        
        public static string AbsentReason {
            get {
                return ResourceManager.GetString("AbsentReason", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string Additional {
            get {
                return ResourceManager.GetString("Additional", resourceCulture);
            }
        }
        
        public static string AdditionalInformation {
            get {
                return ResourceManager.GetString("AdditionalInformation", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string AllAuthSchemes {
            get {
                return ResourceManager.GetString("AllAuthSchemes", resourceCulture);
            }
        }
        
        public static string AllGroups {
            get {
                return ResourceManager.GetString("AllGroups", resourceCulture);
            }
        }
        
        public static string AllStudyFlows {
            get {
                return ResourceManager.GetString("AllStudyFlows", resourceCulture);
            }
        }
        
        public static string Appointment {
            get {
                return ResourceManager.GetString("Appointment", resourceCulture);
            }
        }
        
        public static string AppointmentFieldIsRequired {
            get {
                return ResourceManager.GetString("AppointmentFieldIsRequired", resourceCulture);
            }
        }
        
        public static string AppointmentFieldIsRequiredWithCount {
            get {
                return ResourceManager.GetString("AppointmentFieldIsRequiredWithCount", resourceCulture);
            }
        }
        
        public static string AppointmentNotFound {
            get {
                return ResourceManager.GetString("AppointmentNotFound", resourceCulture);
            }
        }
        
        public static string AppointmentNotValid {
            get {
                return ResourceManager.GetString("AppointmentNotValid", resourceCulture);
            }
        }
        
        public static string AuthSchemes {
            get {
                return ResourceManager.GetString("AuthSchemes", resourceCulture);
            }
        }
        
        public static string AutoKnowledgeControlReason {
            get {
                return ResourceManager.GetString("AutoKnowledgeControlReason", resourceCulture);
            }
        }
        
        public static string BadFormatSnils {
            get {
                return ResourceManager.GetString("BadFormatSnils", resourceCulture);
            }
        }
        
        public static string Begin {
            get {
                return ResourceManager.GetString("Begin", resourceCulture);
            }
        }
        
        public static string Birthday {
            get {
                return ResourceManager.GetString("Birthday", resourceCulture);
            }
        }
        
        public static string BirthdayFieldIsBadFormatWithCount {
            get {
                return ResourceManager.GetString("BirthdayFieldIsBadFormatWithCount", resourceCulture);
            }
        }
        
        public static string BirthdayFieldIsRequired {
            get {
                return ResourceManager.GetString("BirthdayFieldIsRequired", resourceCulture);
            }
        }
        
        public static string BirthdayFieldIsRequiredWithCount {
            get {
                return ResourceManager.GetString("BirthdayFieldIsRequiredWithCount", resourceCulture);
            }
        }
        
        public static string BirthdayInvalid {
            get {
                return ResourceManager.GetString("BirthdayInvalid", resourceCulture);
            }
        }
        
        public static string BlockExamOrPreparationException {
            get {
                return ResourceManager.GetString("BlockExamOrPreparationException", resourceCulture);
            }
        }
        
        public static string ChackAllowedCompaniesFailed {
            get {
                return ResourceManager.GetString("ChackAllowedCompaniesFailed", resourceCulture);
            }
        }
        
        public static string ChooseNode {
            get {
                return ResourceManager.GetString("ChooseNode", resourceCulture);
            }
        }
        
        public static string Citizenship {
            get {
                return ResourceManager.GetString("Citizenship", resourceCulture);
            }
        }
        
        public static string CitizenshipFieldIsRequired {
            get {
                return ResourceManager.GetString("CitizenshipFieldIsRequired", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string ClearEllipsis {
            get {
                return ResourceManager.GetString("ClearEllipsis", resourceCulture);
            }
        }
        
        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        
        public static string CompanyCannotBeAddedDueToAccessLevel {
            get {
                return ResourceManager.GetString("CompanyCannotBeAddedDueToAccessLevel", resourceCulture);
            }
        }
        
        public static string CompanyFieldIsRequired {
            get {
                return ResourceManager.GetString("CompanyFieldIsRequired", resourceCulture);
            }
        }
        
        public static string CompanyFieldIsRequiredWithCount {
            get {
                return ResourceManager.GetString("CompanyFieldIsRequiredWithCount", resourceCulture);
            }
        }
        
        public static string CompanyMainJob {
            get {
                return ResourceManager.GetString("CompanyMainJob", resourceCulture);
            }
        }
        
        public static string CompanyNameOver500 {
            get {
                return ResourceManager.GetString("CompanyNameOver500", resourceCulture);
            }
        }
        
        public static string CompanyNotFound {
            get {
                return ResourceManager.GetString("CompanyNotFound", resourceCulture);
            }
        }
        
        public static string CompanyPartTime {
            get {
                return ResourceManager.GetString("CompanyPartTime", resourceCulture);
            }
        }
        
        public static string CompanySelection {
            get {
                return ResourceManager.GetString("CompanySelection", resourceCulture);
            }
        }
        
        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
        
        public static string ConfirmMassDelete {
            get {
                return ResourceManager.GetString("ConfirmMassDelete", resourceCulture);
            }
        }
        
        public static string ConfirmResettingPersonalData {
            get {
                return ResourceManager.GetString("ConfirmResettingPersonalData", resourceCulture);
            }
        }
        
        public static string ConsentDataProcessingHasConsent {
            get {
                return ResourceManager.GetString("ConsentDataProcessingHasConsent", resourceCulture);
            }
        }
        
        public static string CouldNotLoadEmployeesFromLdap {
            get {
                return ResourceManager.GetString("CouldNotLoadEmployeesFromLdap", resourceCulture);
            }
        }
        
        public static string CountSelectedEmployees {
            get {
                return ResourceManager.GetString("CountSelectedEmployees", resourceCulture);
            }
        }
        
        public static string CourseName {
            get {
                return ResourceManager.GetString("CourseName", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string CreationDate {
            get {
                return ResourceManager.GetString("CreationDate", resourceCulture);
            }
        }
        
        public static string CsvFileNotSelected {
            get {
                return ResourceManager.GetString("CsvFileNotSelected", resourceCulture);
            }
        }
        
        public static string DefaultAuthScheme {
            get {
                return ResourceManager.GetString("DefaultAuthScheme", resourceCulture);
            }
        }
        
        public static string DefaultLdapAuthSchemeIsNotSet {
            get {
                return ResourceManager.GetString("DefaultLdapAuthSchemeIsNotSet", resourceCulture);
            }
        }
        
        public static string DoNotAddAppointmentsToGroup {
            get {
                return ResourceManager.GetString("DoNotAddAppointmentsToGroup", resourceCulture);
            }
        }
        
        public static string DoNotInheritIndirectProfiles {
            get {
                return ResourceManager.GetString("DoNotInheritIndirectProfiles", resourceCulture);
            }
        }
        
        public static string DuplicateNumberInCompany {
            get {
                return ResourceManager.GetString("DuplicateNumberInCompany", resourceCulture);
            }
        }
        
        public static string DuplicateSnils {
            get {
                return ResourceManager.GetString("DuplicateSnils", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string Education {
            get {
                return ResourceManager.GetString("Education", resourceCulture);
            }
        }
        
        public static string EmailFieldIsBadFormatWithCount {
            get {
                return ResourceManager.GetString("EmailFieldIsBadFormatWithCount", resourceCulture);
            }
        }
        
        public static string EmployeeAppointmentFieldIsRequired {
            get {
                return ResourceManager.GetString("EmployeeAppointmentFieldIsRequired", resourceCulture);
            }
        }
        
        public static string EmployeeBirthdayFieldIsRequired {
            get {
                return ResourceManager.GetString("EmployeeBirthdayFieldIsRequired", resourceCulture);
            }
        }
        
        public static string EmployeeBirthdayValueError {
            get {
                return ResourceManager.GetString("EmployeeBirthdayValueError", resourceCulture);
            }
        }
        
        public static string EmployeeCompanyFieldIsRequired {
            get {
                return ResourceManager.GetString("EmployeeCompanyFieldIsRequired", resourceCulture);
            }
        }
        
        public static string EmployeeData {
            get {
                return ResourceManager.GetString("EmployeeData", resourceCulture);
            }
        }
        
        public static string EmployeeIdIsRequired {
            get {
                return ResourceManager.GetString("EmployeeIdIsRequired", resourceCulture);
            }
        }
        
        public static string EmployeeInvalidEmailError {
            get {
                return ResourceManager.GetString("EmployeeInvalidEmailError", resourceCulture);
            }
        }
        
        public static string EmployeeInvalidPhone {
            get {
                return ResourceManager.GetString("EmployeeInvalidPhone", resourceCulture);
            }
        }
        
        public static string EmployeeIsNotFound {
            get {
                return ResourceManager.GetString("EmployeeIsNotFound", resourceCulture);
            }
        }
        
        public static string Employees {
            get {
                return ResourceManager.GetString("Employees", resourceCulture);
            }
        }
        
        public static string EmployeesImportSuccessMessage {
            get {
                return ResourceManager.GetString("EmployeesImportSuccessMessage", resourceCulture);
            }
        }
        
        public static string EmployeeSnilsFieldIsRequired {
            get {
                return ResourceManager.GetString("EmployeeSnilsFieldIsRequired", resourceCulture);
            }
        }
        
        public static string EmployeesNotImportedMessage {
            get {
                return ResourceManager.GetString("EmployeesNotImportedMessage", resourceCulture);
            }
        }
        
        public static string EmployeesSuccessfullyDeleted {
            get {
                return ResourceManager.GetString("EmployeesSuccessfullyDeleted", resourceCulture);
            }
        }
        
        public static string EmployeesSuccessfullyUpdated {
            get {
                return ResourceManager.GetString("EmployeesSuccessfullyUpdated", resourceCulture);
            }
        }
        
        public static string EmployeeString {
            get {
                return ResourceManager.GetString("EmployeeString", resourceCulture);
            }
        }
        
        public static string EmployeeSuccessfullyDeleted {
            get {
                return ResourceManager.GetString("EmployeeSuccessfullyDeleted", resourceCulture);
            }
        }
        
        public static string EmployeesUpdateErrors {
            get {
                return ResourceManager.GetString("EmployeesUpdateErrors", resourceCulture);
            }
        }
        
        public static string EmployeeUpdateResultTitle {
            get {
                return ResourceManager.GetString("EmployeeUpdateResultTitle", resourceCulture);
            }
        }
        
        public static string EmployeeUploadResultTitle {
            get {
                return ResourceManager.GetString("EmployeeUploadResultTitle", resourceCulture);
            }
        }
        
        public static string EmptyEmployeeIds {
            get {
                return ResourceManager.GetString("EmptyEmployeeIds", resourceCulture);
            }
        }
        
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        public static string ErrorEmployeeTransferFromNode {
            get {
                return ResourceManager.GetString("ErrorEmployeeTransferFromNode", resourceCulture);
            }
        }
        
        public static string ExceededLimitStudyFlow {
            get {
                return ResourceManager.GetString("ExceededLimitStudyFlow", resourceCulture);
            }
        }
        
        public static string FailedAuthScheme {
            get {
                return ResourceManager.GetString("FailedAuthScheme", resourceCulture);
            }
        }
        
        public static string FailedCreateAppointments {
            get {
                return ResourceManager.GetString("FailedCreateAppointments", resourceCulture);
            }
        }
        
        public static string FailedCreateAppointmentsCount {
            get {
                return ResourceManager.GetString("FailedCreateAppointmentsCount", resourceCulture);
            }
        }
        
        public static string FailedCreateCompanyMessage {
            get {
                return ResourceManager.GetString("FailedCreateCompanyMessage", resourceCulture);
            }
        }
        
        public static string FailedCreatePlacementMessage {
            get {
                return ResourceManager.GetString("FailedCreatePlacementMessage", resourceCulture);
            }
        }
        
        public static string FailedCreatePlacementsCount {
            get {
                return ResourceManager.GetString("FailedCreatePlacementsCount", resourceCulture);
            }
        }
        
        public static string FailedLdapLoadCount {
            get {
                return ResourceManager.GetString("FailedLdapLoadCount", resourceCulture);
            }
        }
        
        public static string FailedToAddEmployeeToStudyFlowCount {
            get {
                return ResourceManager.GetString("FailedToAddEmployeeToStudyFlowCount", resourceCulture);
            }
        }
        
        public static string FailedToLoadByLogin {
            get {
                return ResourceManager.GetString("FailedToLoadByLogin", resourceCulture);
            }
        }
        
        public static string FailedToUpdateEmployeesFromLdap {
            get {
                return ResourceManager.GetString("FailedToUpdateEmployeesFromLdap", resourceCulture);
            }
        }
        
        public static string FailedTransferCount {
            get {
                return ResourceManager.GetString("FailedTransferCount", resourceCulture);
            }
        }
        
        public static string FailedUpdateCompany {
            get {
                return ResourceManager.GetString("FailedUpdateCompany", resourceCulture);
            }
        }
        
        public static string FailedUpdateEmployeeAppointments {
            get {
                return ResourceManager.GetString("FailedUpdateEmployeeAppointments", resourceCulture);
            }
        }
        
        public static string FailedUpdateEmployeeCompany {
            get {
                return ResourceManager.GetString("FailedUpdateEmployeeCompany", resourceCulture);
            }
        }
        
        public static string FailedUpdateEmployeeLocale {
            get {
                return ResourceManager.GetString("FailedUpdateEmployeeLocale", resourceCulture);
            }
        }
        
        public static string FailedUpdateEmployeePlacement {
            get {
                return ResourceManager.GetString("FailedUpdateEmployeePlacement", resourceCulture);
            }
        }
        
        public static string FailedUpdateVerifiedEmployeesCount {
            get {
                return ResourceManager.GetString("FailedUpdateVerifiedEmployeesCount", resourceCulture);
            }
        }
        
        public static string FailLoadEmployeeById {
            get {
                return ResourceManager.GetString("FailLoadEmployeeById", resourceCulture);
            }
        }
        
        public static string FailSameLogin {
            get {
                return ResourceManager.GetString("FailSameLogin", resourceCulture);
            }
        }
        
        public static string FailSameNumber {
            get {
                return ResourceManager.GetString("FailSameNumber", resourceCulture);
            }
        }
        
        public static string FailSameSnils {
            get {
                return ResourceManager.GetString("FailSameSnils", resourceCulture);
            }
        }
        
        public static string FieldIsRequired {
            get {
                return ResourceManager.GetString("FieldIsRequired", resourceCulture);
            }
        }
        
        public static string FieldMaxLengthExceeded {
            get {
                return ResourceManager.GetString("FieldMaxLengthExceeded", resourceCulture);
            }
        }
        
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        public static string FilterParams {
            get {
                return ResourceManager.GetString("FilterParams", resourceCulture);
            }
        }
        
        public static string FirstAndLastNameFieldsRequired {
            get {
                return ResourceManager.GetString("FirstAndLastNameFieldsRequired", resourceCulture);
            }
        }
        
        public static string FirstAndLastNameFieldsRequiredWithCount {
            get {
                return ResourceManager.GetString("FirstAndLastNameFieldsRequiredWithCount", resourceCulture);
            }
        }
        
        public static string FlowsIsRequired {
            get {
                return ResourceManager.GetString("FlowsIsRequired", resourceCulture);
            }
        }
        
        public static string ForbiddenSymbols {
            get {
                return ResourceManager.GetString("ForbiddenSymbols", resourceCulture);
            }
        }
        
        public static string FromFile {
            get {
                return ResourceManager.GetString("FromFile", resourceCulture);
            }
        }
        
        public static string FromFileTitle {
            get {
                return ResourceManager.GetString("FromFileTitle", resourceCulture);
            }
        }
        
        public static string FromLdap {
            get {
                return ResourceManager.GetString("FromLdap", resourceCulture);
            }
        }
        
        public static string FromLdapByList {
            get {
                return ResourceManager.GetString("FromLdapByList", resourceCulture);
            }
        }
        
        public static string FromLdapTitle {
            get {
                return ResourceManager.GetString("FromLdapTitle", resourceCulture);
            }
        }
        
        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }
        
        public static string FullNameOrNumber {
            get {
                return ResourceManager.GetString("FullNameOrNumber", resourceCulture);
            }
        }
        
        public static string GroupFieldIsRequired {
            get {
                return ResourceManager.GetString("GroupFieldIsRequired", resourceCulture);
            }
        }
        
        public static string GroupIdRequired {
            get {
                return ResourceManager.GetString("GroupIdRequired", resourceCulture);
            }
        }
        
        public static string GroupIsIncorrect {
            get {
                return ResourceManager.GetString("GroupIsIncorrect", resourceCulture);
            }
        }
        
        public static string GroupManySelect {
            get {
                return ResourceManager.GetString("GroupManySelect", resourceCulture);
            }
        }
        
        public static string GroupName {
            get {
                return ResourceManager.GetString("GroupName", resourceCulture);
            }
        }
        
        public static string GroupNotSelected {
            get {
                return ResourceManager.GetString("GroupNotSelected", resourceCulture);
            }
        }
        
        public static string GroupNotSelectedWarning {
            get {
                return ResourceManager.GetString("GroupNotSelectedWarning", resourceCulture);
            }
        }
        
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        public static string GroupSelect {
            get {
                return ResourceManager.GetString("GroupSelect", resourceCulture);
            }
        }
        
        public static string HideIncorrect {
            get {
                return ResourceManager.GetString("HideIncorrect", resourceCulture);
            }
        }
        
        public static string IdentificationNumber {
            get {
                return ResourceManager.GetString("IdentificationNumber", resourceCulture);
            }
        }
        
        public static string IdentificationNumberFieldIsRequired {
            get {
                return ResourceManager.GetString("IdentificationNumberFieldIsRequired", resourceCulture);
            }
        }
        
        public static string ImportAll {
            get {
                return ResourceManager.GetString("ImportAll", resourceCulture);
            }
        }
        
        public static string ImportEmployeeCompanyNameOver500 {
            get {
                return ResourceManager.GetString("ImportEmployeeCompanyNameOver500", resourceCulture);
            }
        }
        
        public static string ImportSelected {
            get {
                return ResourceManager.GetString("ImportSelected", resourceCulture);
            }
        }
        
        public static string IncorrectEmail {
            get {
                return ResourceManager.GetString("IncorrectEmail", resourceCulture);
            }
        }
        
        public static string IncorrectKnowledgeControlReason {
            get {
                return ResourceManager.GetString("IncorrectKnowledgeControlReason", resourceCulture);
            }
        }
        
        public static string IsAbsent {
            get {
                return ResourceManager.GetString("IsAbsent", resourceCulture);
            }
        }
        
        public static string IsNotificationsDisabled {
            get {
                return ResourceManager.GetString("IsNotificationsDisabled", resourceCulture);
            }
        }
        
        public static string IsRequired {
            get {
                return ResourceManager.GetString("IsRequired", resourceCulture);
            }
        }
        
        public static string JobSelection {
            get {
                return ResourceManager.GetString("JobSelection", resourceCulture);
            }
        }
        
        public static string LdapEmployeeWithChangedLoginAlreadyAdded {
            get {
                return ResourceManager.GetString("LdapEmployeeWithChangedLoginAlreadyAdded", resourceCulture);
            }
        }
        
        public static string LdapEmployeeWithIdDontExists {
            get {
                return ResourceManager.GetString("LdapEmployeeWithIdDontExists", resourceCulture);
            }
        }
        
        public static string LdapEmployeeWithLoginAlreadyAdded {
            get {
                return ResourceManager.GetString("LdapEmployeeWithLoginAlreadyAdded", resourceCulture);
            }
        }
        
        public static string LdapEmployeeWithSchemeNotExists {
            get {
                return ResourceManager.GetString("LdapEmployeeWithSchemeNotExists", resourceCulture);
            }
        }
        
        public static string LdapSchemeIdIsRequired {
            get {
                return ResourceManager.GetString("LdapSchemeIdIsRequired", resourceCulture);
            }
        }
        
        public static string LdapSchemeIdNotCorrect {
            get {
                return ResourceManager.GetString("LdapSchemeIdNotCorrect", resourceCulture);
            }
        }
        
        public static string LimitationToCreateAppointment {
            get {
                return ResourceManager.GetString("LimitationToCreateAppointment", resourceCulture);
            }
        }
        
        public static string LimitationToCreateCompany {
            get {
                return ResourceManager.GetString("LimitationToCreateCompany", resourceCulture);
            }
        }
        
        public static string LimitationToCreatePlacement {
            get {
                return ResourceManager.GetString("LimitationToCreatePlacement", resourceCulture);
            }
        }
        
        public static string LimitationToEditInheritIndirectProfiles {
            get {
                return ResourceManager.GetString("LimitationToEditInheritIndirectProfiles", resourceCulture);
            }
        }
        
        public static string LimitationToEditKnowledgeControlReason {
            get {
                return ResourceManager.GetString("LimitationToEditKnowledgeControlReason", resourceCulture);
            }
        }
        
        public static string ListEmployees {
            get {
                return ResourceManager.GetString("ListEmployees", resourceCulture);
            }
        }
        
        public static string LoadDataFromLdapButton {
            get {
                return ResourceManager.GetString("LoadDataFromLdapButton", resourceCulture);
            }
        }
        
        public static string LogEmployeeImportFromLdapErrors {
            get {
                return ResourceManager.GetString("LogEmployeeImportFromLdapErrors", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string LoginAlreadyTaken {
            get {
                return ResourceManager.GetString("LoginAlreadyTaken", resourceCulture);
            }
        }
        
        public static string LoginIsRequired {
            get {
                return ResourceManager.GetString("LoginIsRequired", resourceCulture);
            }
        }
        
        public static string MassEditButton {
            get {
                return ResourceManager.GetString("MassEditButton", resourceCulture);
            }
        }
        
        public static string MassEditTitle {
            get {
                return ResourceManager.GetString("MassEditTitle", resourceCulture);
            }
        }
        
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        public static string NewEmployeesCreated {
            get {
                return ResourceManager.GetString("NewEmployeesCreated", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string Node {
            get {
                return ResourceManager.GetString("Node", resourceCulture);
            }
        }
        
        public static string NodeNotExist {
            get {
                return ResourceManager.GetString("NodeNotExist", resourceCulture);
            }
        }
        
        public static string NoEmployeeSelected {
            get {
                return ResourceManager.GetString("NoEmployeeSelected", resourceCulture);
            }
        }
        
        public static string NoEmployeesToImportMessage {
            get {
                return ResourceManager.GetString("NoEmployeesToImportMessage", resourceCulture);
            }
        }
        
        public static string NoLDAPSchemas {
            get {
                return ResourceManager.GetString("NoLDAPSchemas", resourceCulture);
            }
        }
        
        public static string NoOneEmlpoyeeInData {
            get {
                return ResourceManager.GetString("NoOneEmlpoyeeInData", resourceCulture);
            }
        }
        
        public static string NoPermissionToEditVerifiedMessage {
            get {
                return ResourceManager.GetString("NoPermissionToEditVerifiedMessage", resourceCulture);
            }
        }
        
        public static string ParamGroupIdIsRequired {
            get {
                return ResourceManager.GetString("ParamGroupIdIsRequired", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string PersonalDataConfirmation {
            get {
                return ResourceManager.GetString("PersonalDataConfirmation", resourceCulture);
            }
        }
        
        public static string PersonalDataConfirmationTooltip {
            get {
                return ResourceManager.GetString("PersonalDataConfirmationTooltip", resourceCulture);
            }
        }
        
        public static string PersonalDataConsentDate {
            get {
                return ResourceManager.GetString("PersonalDataConsentDate", resourceCulture);
            }
        }
        
        public static string PersonalDataConsentGranted {
            get {
                return ResourceManager.GetString("PersonalDataConsentGranted", resourceCulture);
            }
        }
        
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        public static string PhoneFieldIsRequired {
            get {
                return ResourceManager.GetString("PhoneFieldIsRequired", resourceCulture);
            }
        }
        
        public static string Placement {
            get {
                return ResourceManager.GetString("Placement", resourceCulture);
            }
        }
        
        public static string ProfileNotAccessibleDueToAccessLevel {
            get {
                return ResourceManager.GetString("ProfileNotAccessibleDueToAccessLevel", resourceCulture);
            }
        }
        
        public static string ProfileNotFound {
            get {
                return ResourceManager.GetString("ProfileNotFound", resourceCulture);
            }
        }
        
        public static string Profiles {
            get {
                return ResourceManager.GetString("Profiles", resourceCulture);
            }
        }
        
        public static string ReinstateInactiveEmployees {
            get {
                return ResourceManager.GetString("ReinstateInactiveEmployees", resourceCulture);
            }
        }
        
        public static string ReportEmployeeImportFromLdapErrors {
            get {
                return ResourceManager.GetString("ReportEmployeeImportFromLdapErrors", resourceCulture);
            }
        }
        
        public static string RequiredCsvFile {
            get {
                return ResourceManager.GetString("RequiredCsvFile", resourceCulture);
            }
        }
        
        public static string RequiredField {
            get {
                return ResourceManager.GetString("RequiredField", resourceCulture);
            }
        }
        
        public static string RequiredFieldSNILS {
            get {
                return ResourceManager.GetString("RequiredFieldSNILS", resourceCulture);
            }
        }
        
        public static string ResettingPersonalData {
            get {
                return ResourceManager.GetString("ResettingPersonalData", resourceCulture);
            }
        }
        
        public static string SaveButton {
            get {
                return ResourceManager.GetString("SaveButton", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SelectedEmployeesCount {
            get {
                return ResourceManager.GetString("SelectedEmployeesCount", resourceCulture);
            }
        }
        
        public static string SelectedEmployeesSuccessfullyUpdated {
            get {
                return ResourceManager.GetString("SelectedEmployeesSuccessfullyUpdated", resourceCulture);
            }
        }
        
        public static string SelectGroup {
            get {
                return ResourceManager.GetString("SelectGroup", resourceCulture);
            }
        }
        
        public static string SelectStudyFlows {
            get {
                return ResourceManager.GetString("SelectStudyFlows", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string Snils {
            get {
                return ResourceManager.GetString("Snils", resourceCulture);
            }
        }
        
        public static string SnilsFieldIsBadFormatWithCount {
            get {
                return ResourceManager.GetString("SnilsFieldIsBadFormatWithCount", resourceCulture);
            }
        }
        
        public static string SnilsFieldIsRequired {
            get {
                return ResourceManager.GetString("SnilsFieldIsRequired", resourceCulture);
            }
        }
        
        public static string SnilsFieldIsRequiredWithCount {
            get {
                return ResourceManager.GetString("SnilsFieldIsRequiredWithCount", resourceCulture);
            }
        }
        
        public static string SnilsLongText {
            get {
                return ResourceManager.GetString("SnilsLongText", resourceCulture);
            }
        }
        
        public static string SomeEmployeesAreNotFromLdap {
            get {
                return ResourceManager.GetString("SomeEmployeesAreNotFromLdap", resourceCulture);
            }
        }
        
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        public static string StudyFlow {
            get {
                return ResourceManager.GetString("StudyFlow", resourceCulture);
            }
        }
        
        public static string StudyFlowNotFound {
            get {
                return ResourceManager.GetString("StudyFlowNotFound", resourceCulture);
            }
        }
        
        public static string StudyFlowNotInAccessLevel {
            get {
                return ResourceManager.GetString("StudyFlowNotInAccessLevel", resourceCulture);
            }
        }
        
        public static string StudyFlows {
            get {
                return ResourceManager.GetString("StudyFlows", resourceCulture);
            }
        }
        
        public static string StudyFlowsIsRequired {
            get {
                return ResourceManager.GetString("StudyFlowsIsRequired", resourceCulture);
            }
        }
        
        public static string StudyFlowsNotValid {
            get {
                return ResourceManager.GetString("StudyFlowsNotValid", resourceCulture);
            }
        }
        
        public static string SyncEmployeesAlreadyExists {
            get {
                return ResourceManager.GetString("SyncEmployeesAlreadyExists", resourceCulture);
            }
        }
        
        public static string TooltipTitle {
            get {
                return ResourceManager.GetString("TooltipTitle", resourceCulture);
            }
        }
        
        public static string Transfer {
            get {
                return ResourceManager.GetString("Transfer", resourceCulture);
            }
        }
        
        public static string TransferAppointmentProfiles {
            get {
                return ResourceManager.GetString("TransferAppointmentProfiles", resourceCulture);
            }
        }
        
        public static string TransferCompanyProfiles {
            get {
                return ResourceManager.GetString("TransferCompanyProfiles", resourceCulture);
            }
        }
        
        public static string TransferDialogTitle {
            get {
                return ResourceManager.GetString("TransferDialogTitle", resourceCulture);
            }
        }
        
        public static string TransferFailedCountTitle {
            get {
                return ResourceManager.GetString("TransferFailedCountTitle", resourceCulture);
            }
        }
        
        public static string TransferGroupProfiles {
            get {
                return ResourceManager.GetString("TransferGroupProfiles", resourceCulture);
            }
        }
        
        public static string TransferProfile {
            get {
                return ResourceManager.GetString("TransferProfile", resourceCulture);
            }
        }
        
        public static string TransferProfiles {
            get {
                return ResourceManager.GetString("TransferProfiles", resourceCulture);
            }
        }
        
        public static string TransferResultTitle {
            get {
                return ResourceManager.GetString("TransferResultTitle", resourceCulture);
            }
        }
        
        public static string TransferStudyFlowProfiles {
            get {
                return ResourceManager.GetString("TransferStudyFlowProfiles", resourceCulture);
            }
        }
        
        public static string TransferSuccessfullyCountTitle {
            get {
                return ResourceManager.GetString("TransferSuccessfullyCountTitle", resourceCulture);
            }
        }
        
        public static string UnknownEmployee {
            get {
                return ResourceManager.GetString("UnknownEmployee", resourceCulture);
            }
        }
        
        public static string UpdateFromLdap {
            get {
                return ResourceManager.GetString("UpdateFromLdap", resourceCulture);
            }
        }
        
        public static string UseProfilesAlternativeName {
            get {
                return ResourceManager.GetString("UseProfilesAlternativeName", resourceCulture);
            }
        }
        
        public static string VerificationAll {
            get {
                return ResourceManager.GetString("VerificationAll", resourceCulture);
            }
        }
        
        public static string VerificationNo {
            get {
                return ResourceManager.GetString("VerificationNo", resourceCulture);
            }
        }
        
        public static string VerificationRequired {
            get {
                return ResourceManager.GetString("VerificationRequired", resourceCulture);
            }
        }
        
        public static string VerificationYes {
            get {
                return ResourceManager.GetString("VerificationYes", resourceCulture);
            }
        }
        
        public static string Verified {
            get {
                return ResourceManager.GetString("Verified", resourceCulture);
            }
        }
        
        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }
        
        public static string WithoutChanges {
            get {
                return ResourceManager.GetString("WithoutChanges", resourceCulture);
            }
        }
        
        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
