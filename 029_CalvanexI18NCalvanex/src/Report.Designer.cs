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
    }
}
