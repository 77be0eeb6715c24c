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
        
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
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

        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }

        public static string ProctoringResult {
            get {
                return ResourceManager.GetString("ProctoringResult", resourceCulture);
            }
        }

        public static string ProtocolNumber {
            get {
                return ResourceManager.GetString("ProtocolNumber", resourceCulture);
            }
        }

        public static string ProtocolNumbers {
            get {
                return ResourceManager.GetString("ProtocolNumbers", resourceCulture);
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

        public static string RangeBeginName {
            get {
                return ResourceManager.GetString("RangeBeginName", resourceCulture);
            }
        }

        public static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }
    }
}
