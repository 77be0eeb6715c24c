namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the KnowledgeControlReason strings of Calvanex.I18N.Domain;
    ///   KnowledgeControlReason.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class KnowledgeControlReason {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal KnowledgeControlReason() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.KnowledgeControlReason", typeof(KnowledgeControlReason).Assembly);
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

        public static string Periodical {
            get {
                return ResourceManager.GetString("Periodical", resourceCulture);
            }
        }

        public static string PeriodicalAlternateName {
            get {
                return ResourceManager.GetString("PeriodicalAlternateName", resourceCulture);
            }
        }

        public static string Primary {
            get {
                return ResourceManager.GetString("Primary", resourceCulture);
            }
        }

        public static string PrimaryAlternateName {
            get {
                return ResourceManager.GetString("PrimaryAlternateName", resourceCulture);
            }
        }

        public static string Scheduled {
            get {
                return ResourceManager.GetString("Scheduled", resourceCulture);
            }
        }

        public static string ScheduledAlternateName {
            get {
                return ResourceManager.GetString("ScheduledAlternateName", resourceCulture);
            }
        }

        public static string Unscheduled {
            get {
                return ResourceManager.GetString("Unscheduled", resourceCulture);
            }
        }

        public static string UnscheduledAlternateName {
            get {
                return ResourceManager.GetString("UnscheduledAlternateName", resourceCulture);
            }
        }
    }
}
