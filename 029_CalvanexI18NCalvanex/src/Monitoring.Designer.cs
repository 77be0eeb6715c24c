namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Monitoring strings of Calvanex.I18N.Calvanex;
    ///   Monitoring.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Monitoring {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Monitoring() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Monitoring", typeof(Monitoring).Assembly);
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

        public static string AddingStudyFlowsOfEmployees {
            get {
                return ResourceManager.GetString("AddingStudyFlowsOfEmployees", resourceCulture);
            }
        }

        public static string AdditionalEventName {
            get {
                return ResourceManager.GetString("AdditionalEventName", resourceCulture);
            }
        }

        public static string AdditionalEvents {
            get {
                return ResourceManager.GetString("AdditionalEvents", resourceCulture);
            }
        }

        public static string AdditionalEventTimestamp {
            get {
                return ResourceManager.GetString("AdditionalEventTimestamp", resourceCulture);
            }
        }

        public static string AddToStudyFlow {
            get {
                return ResourceManager.GetString("AddToStudyFlow", resourceCulture);
            }
        }

        public static string AddUnscheduled {
            get {
                return ResourceManager.GetString("AddUnscheduled", resourceCulture);
            }
        }

        public static string AllResults {
            get {
                return ResourceManager.GetString("AllResults", resourceCulture);
            }
        }

        public static string Appointment {
            get {
                return ResourceManager.GetString("Appointment", resourceCulture);
            }
        }

        public static string Appointments {
            get {
                return ResourceManager.GetString("Appointments", resourceCulture);
            }
        }

        public static string ApprovedByProctoring {
            get {
                return ResourceManager.GetString("ApprovedByProctoring", resourceCulture);
            }
        }

        public static string AssignByFile {
            get {
                return ResourceManager.GetString("AssignByFile", resourceCulture);
            }
        }

        public static string AssignByQrCode {
            get {
                return ResourceManager.GetString("AssignByQrCode", resourceCulture);
            }
        }

        public static string Attention {
            get {
                return ResourceManager.GetString("Attention", resourceCulture);
            }
        }

        public static string BuildProtocol {
            get {
                return ResourceManager.GetString("BuildProtocol", resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string ChooseExamArea {
            get {
                return ResourceManager.GetString("ChooseExamArea", resourceCulture);
            }
        }

        public static string ChooseFinishDate {
            get {
                return ResourceManager.GetString("ChooseFinishDate", resourceCulture);
            }
        }

        public static string ChooseGroup {
            get {
                return ResourceManager.GetString("ChooseGroup", resourceCulture);
            }
        }

        public static string ChooseGroupAndFile {
            get {
                return ResourceManager.GetString("ChooseGroupAndFile", resourceCulture);
            }
        }

        public static string ChooseGroupForLoad {
            get {
                return ResourceManager.GetString("ChooseGroupForLoad", resourceCulture);
            }
        }

        public static string ChooseShiftDate {
            get {
                return ResourceManager.GetString("ChooseShiftDate", resourceCulture);
            }
        }

        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }

        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }

        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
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

        public static string ConfirmPassEvents {
            get {
                return ResourceManager.GetString("ConfirmPassEvents", resourceCulture);
            }
        }

        public static string Course {
            get {
                return ResourceManager.GetString("Course", resourceCulture);
            }
        }

        public static string CourseName {
            get {
                return ResourceManager.GetString("CourseName", resourceCulture);
            }
        }

        public static string CourseResults {
            get {
                return ResourceManager.GetString("CourseResults", resourceCulture);
            }
        }

        public static string DataChanged {
            get {
                return ResourceManager.GetString("DataChanged", resourceCulture);
            }
        }

        public static string DateNextExam {
            get {
                return ResourceManager.GetString("DateNextExam", resourceCulture);
            }
        }

        public static string DatePassed {
            get {
                return ResourceManager.GetString("DatePassed", resourceCulture);
            }
        }

        public static string DatePreviousPassed {
            get {
                return ResourceManager.GetString("DatePreviousPassed", resourceCulture);
            }
        }

        public static string DateSuccessPassed {
            get {
                return ResourceManager.GetString("DateSuccessPassed", resourceCulture);
            }
        }

        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        public static string DoNotInheritIndirectProfiles {
            get {
                return ResourceManager.GetString("DoNotInheritIndirectProfiles", resourceCulture);
            }
        }

        public static string DownloadProtocolFile {
            get {
                return ResourceManager.GetString("DownloadProtocolFile", resourceCulture);
            }
        }

        public static string EmptyFileWontBeLoaded {
            get {
                return ResourceManager.GetString("EmptyFileWontBeLoaded", resourceCulture);
            }
        }

        public static string EndPreparation {
            get {
                return ResourceManager.GetString("EndPreparation", resourceCulture);
            }
        }

        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        public static string EventsUpdated {
            get {
                return ResourceManager.GetString("EventsUpdated", resourceCulture);
            }
        }

        public static string ExamArea {
            get {
                return ResourceManager.GetString("ExamArea", resourceCulture);
            }
        }

        public static string ExamAreas {
            get {
                return ResourceManager.GetString("ExamAreas", resourceCulture);
            }
        }

        public static string ExamEarlyAccessDate {
            get {
                return ResourceManager.GetString("ExamEarlyAccessDate", resourceCulture);
            }
        }

        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }

        public static string FileNotSelected {
            get {
                return ResourceManager.GetString("FileNotSelected", resourceCulture);
            }
        }

        public static string FinishProfile {
            get {
                return ResourceManager.GetString("FinishProfile", resourceCulture);
            }
        }

        public static string FinishProfiles {
            get {
                return ResourceManager.GetString("FinishProfiles", resourceCulture);
            }
        }

        public static string FinishTime {
            get {
                return ResourceManager.GetString("FinishTime", resourceCulture);
            }
        }

        public static string FinishTimeAlert {
            get {
                return ResourceManager.GetString("FinishTimeAlert", resourceCulture);
            }
        }

        public static string FIO {
            get {
                return ResourceManager.GetString("FIO", resourceCulture);
            }
        }

        public static string Flow {
            get {
                return ResourceManager.GetString("Flow", resourceCulture);
            }
        }

        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }

        public static string GenerateSchedule {
            get {
                return ResourceManager.GetString("GenerateSchedule", resourceCulture);
            }
        }

        public static string GetDigitalId {
            get {
                return ResourceManager.GetString("GetDigitalId", resourceCulture);
            }
        }

        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }

        public static string GroupNotSelected {
            get {
                return ResourceManager.GetString("GroupNotSelected", resourceCulture);
            }
        }

        public static string HasNotChangedYet {
            get {
                return ResourceManager.GetString("HasNotChangedYet", resourceCulture);
            }
        }

        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }

        public static string IdentityData {
            get {
                return ResourceManager.GetString("IdentityData", resourceCulture);
            }
        }

        public static string IsExceeded {
            get {
                return ResourceManager.GetString("IsExceeded", resourceCulture);
            }
        }

        public static string IsPassed {
            get {
                return ResourceManager.GetString("IsPassed", resourceCulture);
            }
        }

        public static string LastFinishedDate {
            get {
                return ResourceManager.GetString("LastFinishedDate", resourceCulture);
            }
        }

        public static string MakeButton {
            get {
                return ResourceManager.GetString("MakeButton", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string NextDate {
            get {
                return ResourceManager.GetString("NextDate", resourceCulture);
            }
        }

        public static string NoCoursesInProfile {
            get {
                return ResourceManager.GetString("NoCoursesInProfile", resourceCulture);
            }
        }

        public static string NoEmployeeSelected {
            get {
                return ResourceManager.GetString("NoEmployeeSelected", resourceCulture);
            }
        }

        public static string NoProfilesChosen {
            get {
                return ResourceManager.GetString("NoProfilesChosen", resourceCulture);
            }
        }

        public static string NoProfilesSelected {
            get {
                return ResourceManager.GetString("NoProfilesSelected", resourceCulture);
            }
        }

        public static string NotApprovedByProctoring {
            get {
                return ResourceManager.GetString("NotApprovedByProctoring", resourceCulture);
            }
        }

        public static string Notify {
            get {
                return ResourceManager.GetString("Notify", resourceCulture);
            }
        }

        public static string NotifyEmployessConfirmText {
            get {
                return ResourceManager.GetString("NotifyEmployessConfirmText", resourceCulture);
            }
        }

        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }

        public static string OrderBy {
            get {
                return ResourceManager.GetString("OrderBy", resourceCulture);
            }
        }

        public static string Passed {
            get {
                return ResourceManager.GetString("Passed", resourceCulture);
            }
        }

        public static string PassEvents {
            get {
                return ResourceManager.GetString("PassEvents", resourceCulture);
            }
        }

        public static string Period {
            get {
                return ResourceManager.GetString("Period", resourceCulture);
            }
        }

        public static string Periodicity {
            get {
                return ResourceManager.GetString("Periodicity", resourceCulture);
            }
        }

        public static string Placement {
            get {
                return ResourceManager.GetString("Placement", resourceCulture);
            }
        }

        public static string PreliminaryExam {
            get {
                return ResourceManager.GetString("PreliminaryExam", resourceCulture);
            }
        }

        public static string PreparationMonitoring {
            get {
                return ResourceManager.GetString("PreparationMonitoring", resourceCulture);
            }
        }

        public static string PreparationResultLastTimestamp {
            get {
                return ResourceManager.GetString("PreparationResultLastTimestamp", resourceCulture);
            }
        }

        public static string PreparationResults {
            get {
                return ResourceManager.GetString("PreparationResults", resourceCulture);
            }
        }

        public static string PrepareResults {
            get {
                return ResourceManager.GetString("PrepareResults", resourceCulture);
            }
        }

        public static string PrepareThemeResultsDialogTitle {
            get {
                return ResourceManager.GetString("PrepareThemeResultsDialogTitle", resourceCulture);
            }
        }

        public static string PrintVersion {
            get {
                return ResourceManager.GetString("PrintVersion", resourceCulture);
            }
        }

        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }

        public static string ProfileFinished {
            get {
                return ResourceManager.GetString("ProfileFinished", resourceCulture);
            }
        }

        public static string ProfileResults {
            get {
                return ResourceManager.GetString("ProfileResults", resourceCulture);
            }
        }

        public static string ProfilesFinished {
            get {
                return ResourceManager.GetString("ProfilesFinished", resourceCulture);
            }
        }

        public static string ProfilesName {
            get {
                return ResourceManager.GetString("ProfilesName", resourceCulture);
            }
        }

        public static string ProfilesNotFound {
            get {
                return ResourceManager.GetString("ProfilesNotFound", resourceCulture);
            }
        }

        public static string ProfileTags {
            get {
                return ResourceManager.GetString("ProfileTags", resourceCulture);
            }
        }

        public static string ProfileType {
            get {
                return ResourceManager.GetString("ProfileType", resourceCulture);
            }
        }

        public static string Progress {
            get {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }

        public static string ProtocolFile {
            get {
                return ResourceManager.GetString("ProtocolFile", resourceCulture);
            }
        }

        public static string ProtocolFileTitle {
            get {
                return ResourceManager.GetString("ProtocolFileTitle", resourceCulture);
            }
        }

        public static string ProtocolNumber {
            get {
                return ResourceManager.GetString("ProtocolNumber", resourceCulture);
            }
        }

        public static string ProtocolNumerators {
            get {
                return ResourceManager.GetString("ProtocolNumerators", resourceCulture);
            }
        }

        public static string RangeBeginName {
            get {
                return ResourceManager.GetString("RangeBeginName", resourceCulture);
            }
        }

        public static string RangeEndName {
            get {
                return ResourceManager.GetString("RangeEndName", resourceCulture);
            }
        }

        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }

        public static string ReadDigitalId {
            get {
                return ResourceManager.GetString("ReadDigitalId", resourceCulture);
            }
        }

        public static string RemoveProtocolFile {
            get {
                return ResourceManager.GetString("RemoveProtocolFile", resourceCulture);
            }
        }

        public static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }

        public static string ResultsSearch {
            get {
                return ResourceManager.GetString("ResultsSearch", resourceCulture);
            }
        }

        public static string Satisfactorily {
            get {
                return ResourceManager.GetString("Satisfactorily", resourceCulture);
            }
        }

        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        public static string Scan {
            get {
                return ResourceManager.GetString("Scan", resourceCulture);
            }
        }

        public static string ScanDigitalId {
            get {
                return ResourceManager.GetString("ScanDigitalId", resourceCulture);
            }
        }

        public static string Schedule {
            get {
                return ResourceManager.GetString("Schedule", resourceCulture);
            }
        }

        public static string ScheduleForming {
            get {
                return ResourceManager.GetString("ScheduleForming", resourceCulture);
            }
        }

        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }

        public static string SelectBtn {
            get {
                return ResourceManager.GetString("SelectBtn", resourceCulture);
            }
        }

        public static string Shift {
            get {
                return ResourceManager.GetString("Shift", resourceCulture);
            }
        }

        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }

        public static string ShowEmployeeWithoutGroup {
            get {
                return ResourceManager.GetString("ShowEmployeeWithoutGroup", resourceCulture);
            }
        }

        public static string ShowExceededAttempts {
            get {
                return ResourceManager.GetString("ShowExceededAttempts", resourceCulture);
            }
        }

        public static string Snils {
            get {
                return ResourceManager.GetString("Snils", resourceCulture);
            }
        }

        public static string StartPreparation {
            get {
                return ResourceManager.GetString("StartPreparation", resourceCulture);
            }
        }

        public static string TemplateHeader {
            get {
                return ResourceManager.GetString("TemplateHeader", resourceCulture);
            }
        }

        public static string Theme {
            get {
                return ResourceManager.GetString("Theme", resourceCulture);
            }
        }

        public static string TimestampPreparationPassed {
            get {
                return ResourceManager.GetString("TimestampPreparationPassed", resourceCulture);
            }
        }

        public static string TimestampPreparationTrainingPassed {
            get {
                return ResourceManager.GetString("TimestampPreparationTrainingPassed", resourceCulture);
            }
        }

        public static string Unsatisfactory {
            get {
                return ResourceManager.GetString("Unsatisfactory", resourceCulture);
            }
        }

        public static string Unspecified {
            get {
                return ResourceManager.GetString("Unspecified", resourceCulture);
            }
        }

        public static string DigitalId {
            get {
                return ResourceManager.GetString("DigitalId", resourceCulture);
            }
        }

        public static string PrepareResultTitle {
            get {
                return ResourceManager.GetString("PrepareResultTitle", resourceCulture);
            }
        }

        public static string Protocol {
            get {
                return ResourceManager.GetString("Protocol", resourceCulture);
            }
        }

        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        public static string PeriodBegin {
            get {
                return ResourceManager.GetString("PeriodBegin", resourceCulture);
            }
        }

        public static string PeriodEnd {
            get {
                return ResourceManager.GetString("PeriodEnd", resourceCulture);
            }
        }

        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }

        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }

        public static string NoStreamSelected {
            get {
                return ResourceManager.GetString("NoStreamSelected", resourceCulture);
            }
        }
        
        public static string ChooseProfile {
            get {
                return ResourceManager.GetString("ChooseProfile", resourceCulture);
            }
        }

    }
}
