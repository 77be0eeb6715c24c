namespace Calvanex.Workers.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of Workers (missing from the checkout; each key the views
    ///   read, its value the key's own name, in Workers.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Workers {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Workers() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Workers.I18N.Workers", typeof(Workers).Assembly);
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
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }
        
        public static string BirthDateError {
            get {
                return ResourceManager.GetString("BirthDateError", resourceCulture);
            }
        }
        
        public static string BirthYear {
            get {
                return ResourceManager.GetString("BirthYear", resourceCulture);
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
        
        public static string DialogTitleCreateWorker {
            get {
                return ResourceManager.GetString("DialogTitleCreateWorker", resourceCulture);
            }
        }
        
        public static string DirectedBriefingAddToJournal {
            get {
                return ResourceManager.GetString("DirectedBriefingAddToJournal", resourceCulture);
            }
        }
        
        public static string DirectedBriefingCancelButton {
            get {
                return ResourceManager.GetString("DirectedBriefingCancelButton", resourceCulture);
            }
        }
        
        public static string DirectedBriefingDialogTitle {
            get {
                return ResourceManager.GetString("DirectedBriefingDialogTitle", resourceCulture);
            }
        }
        
        public static string DirectedBriefingInfoSuccessfullyAdded {
            get {
                return ResourceManager.GetString("DirectedBriefingInfoSuccessfullyAdded", resourceCulture);
            }
        }
        
        public static string DirectedBriefingSelected {
            get {
                return ResourceManager.GetString("DirectedBriefingSelected", resourceCulture);
            }
        }
        
        public static string DirectedBriefingSuccessfullyAddSchedule {
            get {
                return ResourceManager.GetString("DirectedBriefingSuccessfullyAddSchedule", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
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
        
        public static string IsTemporarilyAbsent {
            get {
                return ResourceManager.GetString("IsTemporarilyAbsent", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NoWorkersSelected {
            get {
                return ResourceManager.GetString("NoWorkersSelected", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string PrimaryProfession {
            get {
                return ResourceManager.GetString("PrimaryProfession", resourceCulture);
            }
        }
        
        public static string Professions {
            get {
                return ResourceManager.GetString("Professions", resourceCulture);
            }
        }
        
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        public static string RequiredWorkerNumber {
            get {
                return ResourceManager.GetString("RequiredWorkerNumber", resourceCulture);
            }
        }
        
        public static string SecondName {
            get {
                return ResourceManager.GetString("SecondName", resourceCulture);
            }
        }
        
        public static string Subdivision {
            get {
                return ResourceManager.GetString("Subdivision", resourceCulture);
            }
        }
        
        public static string SyncCompleted {
            get {
                return ResourceManager.GetString("SyncCompleted", resourceCulture);
            }
        }
        
        public static string SyncProfiles {
            get {
                return ResourceManager.GetString("SyncProfiles", resourceCulture);
            }
        }
        
        public static string ThirdName {
            get {
                return ResourceManager.GetString("ThirdName", resourceCulture);
            }
        }
        
        public static string UnscheduledBriefingDialogAssignButton {
            get {
                return ResourceManager.GetString("UnscheduledBriefingDialogAssignButton", resourceCulture);
            }
        }
        
        public static string UnscheduledBriefingDialogCancelButton {
            get {
                return ResourceManager.GetString("UnscheduledBriefingDialogCancelButton", resourceCulture);
            }
        }
        
        public static string UnscheduledBriefingDialogTitle {
            get {
                return ResourceManager.GetString("UnscheduledBriefingDialogTitle", resourceCulture);
            }
        }
        
        public static string UnscheduledBriefingInfoSuccessfullyAdded {
            get {
                return ResourceManager.GetString("UnscheduledBriefingInfoSuccessfullyAdded", resourceCulture);
            }
        }
        
        public static string UnscheduledBriefingSelected {
            get {
                return ResourceManager.GetString("UnscheduledBriefingSelected", resourceCulture);
            }
        }
        
        public static string WorkShift {
            get {
                return ResourceManager.GetString("WorkShift", resourceCulture);
            }
        }
        
        public static string WorkerFilterHide {
            get {
                return ResourceManager.GetString("WorkerFilterHide", resourceCulture);
            }
        }
        
        public static string WorkerFilterUnhide {
            get {
                return ResourceManager.GetString("WorkerFilterUnhide", resourceCulture);
            }
        }
        
        public static string WorkerSuccessfullyAdded {
            get {
                return ResourceManager.GetString("WorkerSuccessfullyAdded", resourceCulture);
            }
        }
        
        public static string WorkerSuccessfullyDeleted {
            get {
                return ResourceManager.GetString("WorkerSuccessfullyDeleted", resourceCulture);
            }
        }
        
        public static string WorkerSuccessfullyUpdated {
            get {
                return ResourceManager.GetString("WorkerSuccessfullyUpdated", resourceCulture);
            }
        }
        
        public static string WorkersSuccessfullyDeleted {
            get {
                return ResourceManager.GetString("WorkersSuccessfullyDeleted", resourceCulture);
            }
        }
    }
}
