namespace Calvanex.Internship.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of Internship (missing from the checkout; each key the views
    ///   read, its value the key's own name, in Internship.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Internship {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Internship() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Internship.I18N.Internship", typeof(Internship).Assembly);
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
                
        public static string AddingSucceeded {
            get {
                return ResourceManager.GetString("AddingSucceeded", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string DeletionSucceeded {
            get {
                return ResourceManager.GetString("DeletionSucceeded", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EndDate {
            get {
                return ResourceManager.GetString("EndDate", resourceCulture);
            }
        }
        
        public static string EndDateCantBeEarlierThenStartDate {
            get {
                return ResourceManager.GetString("EndDateCantBeEarlierThenStartDate", resourceCulture);
            }
        }
        
        public static string ExamDateCantBeEarlierThenEndDate {
            get {
                return ResourceManager.GetString("ExamDateCantBeEarlierThenEndDate", resourceCulture);
            }
        }
        
        public static string ExamPlannedDate {
            get {
                return ResourceManager.GetString("ExamPlannedDate", resourceCulture);
            }
        }
        
        public static string Finished {
            get {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }
        
        public static string Internships {
            get {
                return ResourceManager.GetString("Internships", resourceCulture);
            }
        }
        
        public static string Mentor {
            get {
                return ResourceManager.GetString("Mentor", resourceCulture);
            }
        }
        
        public static string Profession {
            get {
                return ResourceManager.GetString("Profession", resourceCulture);
            }
        }
        
        public static string ResponsibleInstructors {
            get {
                return ResourceManager.GetString("ResponsibleInstructors", resourceCulture);
            }
        }
        
        public static string ShiftCount {
            get {
                return ResourceManager.GetString("ShiftCount", resourceCulture);
            }
        }
        
        public static string StartDate {
            get {
                return ResourceManager.GetString("StartDate", resourceCulture);
            }
        }
        
        public static string UpdateSucceeded {
            get {
                return ResourceManager.GetString("UpdateSucceeded", resourceCulture);
            }
        }
        
        public static string Worker {
            get {
                return ResourceManager.GetString("Worker", resourceCulture);
            }
        }
        
        public static string WorkerHasntGotAnyProfession {
            get {
                return ResourceManager.GetString("WorkerHasntGotAnyProfession", resourceCulture);
            }
        }
    }
}
