namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of StudyFlow (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/StudyFlow.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StudyFlow {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal StudyFlow() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.StudyFlow", typeof(StudyFlow).Assembly);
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
        
        public static string StudyFlowPlaceholder {
            get {
                return ResourceManager.GetString("StudyFlowPlaceholder", resourceCulture);
            }
        }

        public static string AppointmentContact {
            get {
                return ResourceManager.GetString("AppointmentContact", resourceCulture);
            }
        }

        public static string BeginDateLimitError {
            get {
                return ResourceManager.GetString("BeginDateLimitError", resourceCulture);
            }
        }

        public static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }

        public static string CheckStudyflowStatus {
            get {
                return ResourceManager.GetString("CheckStudyflowStatus", resourceCulture);
            }
        }

        public static string ConfirmButton {
            get {
                return ResourceManager.GetString("ConfirmButton", resourceCulture);
            }
        }

        public static string ConfirmModalTitle {
            get {
                return ResourceManager.GetString("ConfirmModalTitle", resourceCulture);
            }
        }

        public static string ContractDate {
            get {
                return ResourceManager.GetString("ContractDate", resourceCulture);
            }
        }

        public static string ContractNumber {
            get {
                return ResourceManager.GetString("ContractNumber", resourceCulture);
            }
        }

        public static string CountHour {
            get {
                return ResourceManager.GetString("CountHour", resourceCulture);
            }
        }

        public static string DeleteTimesheet {
            get {
                return ResourceManager.GetString("DeleteTimesheet", resourceCulture);
            }
        }

        public static string DurationInHoursAllowedRange {
            get {
                return ResourceManager.GetString("DurationInHoursAllowedRange", resourceCulture);
            }
        }

        public static string EmailContact {
            get {
                return ResourceManager.GetString("EmailContact", resourceCulture);
            }
        }

        public static string Employee {
            get {
                return ResourceManager.GetString("Employee", resourceCulture);
            }
        }

        public static string FillTimesheet {
            get {
                return ResourceManager.GetString("FillTimesheet", resourceCulture);
            }
        }

        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }

        public static string FullNameContact {
            get {
                return ResourceManager.GetString("FullNameContact", resourceCulture);
            }
        }

        public static string Generate {
            get {
                return ResourceManager.GetString("Generate", resourceCulture);
            }
        }

        public static string GenerateStudyReport {
            get {
                return ResourceManager.GetString("GenerateStudyReport", resourceCulture);
            }
        }

        public static string GenerateTrainingRequest {
            get {
                return ResourceManager.GetString("GenerateTrainingRequest", resourceCulture);
            }
        }

        public static string Indicator {
            get {
                return ResourceManager.GetString("Indicator", resourceCulture);
            }
        }

        public static string NextDate {
            get {
                return ResourceManager.GetString("NextDate", resourceCulture);
            }
        }

        public static string PassedProfilesCount {
            get {
                return ResourceManager.GetString("PassedProfilesCount", resourceCulture);
            }
        }

        public static string PhoneNumberContact {
            get {
                return ResourceManager.GetString("PhoneNumberContact", resourceCulture);
            }
        }

        public static string ProfileExist {
            get {
                return ResourceManager.GetString("ProfileExist", resourceCulture);
            }
        }

        public static string ProfileName {
            get {
                return ResourceManager.GetString("ProfileName", resourceCulture);
            }
        }

        public static string Profiles {
            get {
                return ResourceManager.GetString("Profiles", resourceCulture);
            }
        }

        public static string ProfilesSynchronized {
            get {
                return ResourceManager.GetString("ProfilesSynchronized", resourceCulture);
            }
        }

        public static string ProfileStatus {
            get {
                return ResourceManager.GetString("ProfileStatus", resourceCulture);
            }
        }

        public static string SelectStudyFlow {
            get {
                return ResourceManager.GetString("SelectStudyFlow", resourceCulture);
            }
        }

        public static string StudyFlows {
            get {
                return ResourceManager.GetString("StudyFlows", resourceCulture);
            }
        }

        public static string StudyflowStatusChecked {
            get {
                return ResourceManager.GetString("StudyflowStatusChecked", resourceCulture);
            }
        }

        public static string StudyingTime {
            get {
                return ResourceManager.GetString("StudyingTime", resourceCulture);
            }
        }

        public static string SynchronizeProfiles {
            get {
                return ResourceManager.GetString("SynchronizeProfiles", resourceCulture);
            }
        }

        public static string TemplateOfReport {
            get {
                return ResourceManager.GetString("TemplateOfReport", resourceCulture);
            }
        }

        public static string TimesheetDate {
            get {
                return ResourceManager.GetString("TimesheetDate", resourceCulture);
            }
        }

        public static string TimesheetFilled {
            get {
                return ResourceManager.GetString("TimesheetFilled", resourceCulture);
            }
        }

        public static string Timesheets {
            get {
                return ResourceManager.GetString("Timesheets", resourceCulture);
            }
        }

        public static string TimesheetsEditTitle {
            get {
                return ResourceManager.GetString("TimesheetsEditTitle", resourceCulture);
            }
        }

        public static string TimeStatus {
            get {
                return ResourceManager.GetString("TimeStatus", resourceCulture);
            }
        }

        public static string TopicOfStudy {
            get {
                return ResourceManager.GetString("TopicOfStudy", resourceCulture);
            }
        }

        public static string WorkerSchedule {
            get {
                return ResourceManager.GetString("WorkerSchedule", resourceCulture);
            }
        }
    }
}
