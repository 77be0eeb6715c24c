namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the JournalNames strings of Calvanex.I18N.Domain;
    ///   JournalNames.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class JournalNames {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal JournalNames() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.JournalNames", typeof(JournalNames).Assembly);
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

        public static string FireSafety {
            get {
                return ResourceManager.GetString("FireSafety", resourceCulture);
            }
        }

        public static string FireSafetyV2 {
            get {
                return ResourceManager.GetString("FireSafetyV2", resourceCulture);
            }
        }

        public static string StaffBriefingsRegistrationInWorkplace {
            get {
                return ResourceManager.GetString("StaffBriefingsRegistrationInWorkplace", resourceCulture);
            }
        }

        public static string StaffBriefingsRegistrationInWorkplaceV2 {
            get {
                return ResourceManager.GetString("StaffBriefingsRegistrationInWorkplaceV2", resourceCulture);
            }
        }

        public static string StaffBriefingsRegistrationInWorkplaceV3 {
            get {
                return ResourceManager.GetString("StaffBriefingsRegistrationInWorkplaceV3", resourceCulture);
            }
        }
    }
}
