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

        public static string ResultsSearch {
            get {
                return ResourceManager.GetString("ResultsSearch", resourceCulture);
            }
        }

        public static string Snils {
            get {
                return ResourceManager.GetString("Snils", resourceCulture);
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
    }
}
