namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of Report (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/Report.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Report {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Report() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Report", typeof(Report).Assembly);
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
        
        
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string AttemptType {
            get {
                return ResourceManager.GetString("AttemptType", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string Course {
            get {
                return ResourceManager.GetString("Course", resourceCulture);
            }
        }
        
        public static string DateFinish {
            get {
                return ResourceManager.GetString("DateFinish", resourceCulture);
            }
        }
        
        public static string DateStart {
            get {
                return ResourceManager.GetString("DateStart", resourceCulture);
            }
        }
        
        public static string ExamHistory {
            get {
                return ResourceManager.GetString("ExamHistory", resourceCulture);
            }
        }
        
        public static string ExamNotPassed {
            get {
                return ResourceManager.GetString("ExamNotPassed", resourceCulture);
            }
        }
        
        public static string ExamPassed {
            get {
                return ResourceManager.GetString("ExamPassed", resourceCulture);
            }
        }
        
        public static string ExamResults {
            get {
                return ResourceManager.GetString("ExamResults", resourceCulture);
            }
        }
        
        public static string NoExamSelected {
            get {
                return ResourceManager.GetString("NoExamSelected", resourceCulture);
            }
        }
        
        public static string NoItemSelected {
            get {
                return ResourceManager.GetString("NoItemSelected", resourceCulture);
            }
        }
        
        public static string NoPrintExamSelected {
            get {
                return ResourceManager.GetString("NoPrintExamSelected", resourceCulture);
            }
        }
        
        public static string Profiles {
            get {
                return ResourceManager.GetString("Profiles", resourceCulture);
            }
        }
        
        public static string ProtocolNumbers {
            get {
                return ResourceManager.GetString("ProtocolNumbers", resourceCulture);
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
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string Selected {
            get {
                return ResourceManager.GetString("Selected", resourceCulture);
            }
        }

        public static string AllResults {
            get {
                return ResourceManager.GetString("AllResults", resourceCulture);
            }
        }

        public static string ApplyProtocolNumerator {
            get {
                return ResourceManager.GetString("ApplyProtocolNumerator", resourceCulture);
            }
        }

        public static string BuildProtocol {
            get {
                return ResourceManager.GetString("BuildProtocol", resourceCulture);
            }
        }

        public static string ByExamResults {
            get {
                return ResourceManager.GetString("ByExamResults", resourceCulture);
            }
        }

        public static string ByUsers {
            get {
                return ResourceManager.GetString("ByUsers", resourceCulture);
            }
        }

        public static string Commission {
            get {
                return ResourceManager.GetString("Commission", resourceCulture);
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

        public static string EmployeeFullName {
            get {
                return ResourceManager.GetString("EmployeeFullName", resourceCulture);
            }
        }

        public static string Exam {
            get {
                return ResourceManager.GetString("Exam", resourceCulture);
            }
        }

        public static string FinishPeriod {
            get {
                return ResourceManager.GetString("FinishPeriod", resourceCulture);
            }
        }

        public static string FirstStep {
            get {
                return ResourceManager.GetString("FirstStep", resourceCulture);
            }
        }

        public static string FirstStepDescription {
            get {
                return ResourceManager.GetString("FirstStepDescription", resourceCulture);
            }
        }

        public static string GetRegistryNumber {
            get {
                return ResourceManager.GetString("GetRegistryNumber", resourceCulture);
            }
        }

        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }

        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }

        public static string LastProtocolNumber {
            get {
                return ResourceManager.GetString("LastProtocolNumber", resourceCulture);
            }
        }

        public static string LastProtocolNumberTitle {
            get {
                return ResourceManager.GetString("LastProtocolNumberTitle", resourceCulture);
            }
        }

        public static string MakeButton {
            get {
                return ResourceManager.GetString("MakeButton", resourceCulture);
            }
        }

        public static string MinTrudRequiredFieldsTitle {
            get {
                return ResourceManager.GetString("MinTrudRequiredFieldsTitle", resourceCulture);
            }
        }

        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }

        public static string OccupationalSafetyAndHealthPackageMakeTitle {
            get {
                return ResourceManager.GetString("OccupationalSafetyAndHealthPackageMakeTitle", resourceCulture);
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

        public static string Placement {
            get {
                return ResourceManager.GetString("Placement", resourceCulture);
            }
        }

        public static string PrelimProtByCourseGenNotAvailableError {
            get {
                return ResourceManager.GetString("PrelimProtByCourseGenNotAvailableError", resourceCulture);
            }
        }

        public static string ProctoringResult {
            get {
                return ResourceManager.GetString("ProctoringResult", resourceCulture);
            }
        }

        public static string ProtoclNumberPlaceholder {
            get {
                return ResourceManager.GetString("ProtoclNumberPlaceholder", resourceCulture);
            }
        }

        public static string ProtocolDate {
            get {
                return ResourceManager.GetString("ProtocolDate", resourceCulture);
            }
        }

        public static string ProtocolNumber {
            get {
                return ResourceManager.GetString("ProtocolNumber", resourceCulture);
            }
        }

        public static string ProtocolNumeratorPlaceholder {
            get {
                return ResourceManager.GetString("ProtocolNumeratorPlaceholder", resourceCulture);
            }
        }

        public static string ProtocolTemplate {
            get {
                return ResourceManager.GetString("ProtocolTemplate", resourceCulture);
            }
        }

        public static string ProtocolV2Number {
            get {
                return ResourceManager.GetString("ProtocolV2Number", resourceCulture);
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

        public static string RegistryNumber {
            get {
                return ResourceManager.GetString("RegistryNumber", resourceCulture);
            }
        }

        public static string RegistryNumberTitle {
            get {
                return ResourceManager.GetString("RegistryNumberTitle", resourceCulture);
            }
        }

        public static string RequiredField {
            get {
                return ResourceManager.GetString("RequiredField", resourceCulture);
            }
        }

        public static string SecondStep {
            get {
                return ResourceManager.GetString("SecondStep", resourceCulture);
            }
        }

        public static string SecondStepDescription {
            get {
                return ResourceManager.GetString("SecondStepDescription", resourceCulture);
            }
        }

        public static string SelectNumeratorFromTheList {
            get {
                return ResourceManager.GetString("SelectNumeratorFromTheList", resourceCulture);
            }
        }

        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }

        public static string StartPeriod {
            get {
                return ResourceManager.GetString("StartPeriod", resourceCulture);
            }
        }

        public static string ThirdStep {
            get {
                return ResourceManager.GetString("ThirdStep", resourceCulture);
            }
        }

        public static string ThirdStepDescription {
            get {
                return ResourceManager.GetString("ThirdStepDescription", resourceCulture);
            }
        }

        public static string TitleUploadRegNumberResult {
            get {
                return ResourceManager.GetString("TitleUploadRegNumberResult", resourceCulture);
            }
        }

        public static string Upload {
            get {
                return ResourceManager.GetString("Upload", resourceCulture);
            }
        }

        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }

        public static string WithoutProtocolNumber {
            get {
                return ResourceManager.GetString("WithoutProtocolNumber", resourceCulture);
            }
        }

        public static string WithoutRegistryNumber {
            get {
                return ResourceManager.GetString("WithoutRegistryNumber", resourceCulture);
            }
        }

        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }

        public static string ExamAreas {
            get {
                return ResourceManager.GetString("ExamAreas", resourceCulture);
            }
        }

        public static string ExamAreasSelect {
            get {
                return ResourceManager.GetString("ExamAreasSelect", resourceCulture);
            }
        }

        public static string RegistryNumberTitle2 {
            get {
                return ResourceManager.GetString("RegistryNumberTitle2", resourceCulture);
            }
        }
    }
}
