namespace Calvanex.ServerManagement.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of CommonSettings (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in CommonSettings.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CommonSettings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal CommonSettings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.ServerManagement.I18N.CommonSettings", typeof(CommonSettings).Assembly);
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
        
        
        public static string AllowDownloadJournal {
            get {
                return ResourceManager.GetString("AllowDownloadJournal", resourceCulture);
            }
        }
        
        public static string CommonSettingsTitle {
            get {
                return ResourceManager.GetString("CommonSettingsTitle", resourceCulture);
            }
        }
        
        public static string PreshiftSettingsTitle {
            get {
                return ResourceManager.GetString("PreshiftSettingsTitle", resourceCulture);
            }
        }
        
        public static string RequiredWorkerNumber {
            get {
                return ResourceManager.GetString("RequiredWorkerNumber", resourceCulture);
            }
        }
        
        public static string TemplateDownloadJournal {
            get {
                return ResourceManager.GetString("TemplateDownloadJournal", resourceCulture);
            }
        }
        
        public static string ViewSettingsTitle {
            get {
                return ResourceManager.GetString("ViewSettingsTitle", resourceCulture);
            }
        }
    }
}
