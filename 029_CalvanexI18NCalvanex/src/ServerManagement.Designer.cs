namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of ServerManagement (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/ServerManagement.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ServerManagement {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ServerManagement() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.ServerManagement", typeof(ServerManagement).Assembly);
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
        
        public static string Administration {
            get {
                return ResourceManager.GetString("Administration", resourceCulture);
            }
        }
        
        public static string FileRequired {
            get {
                return ResourceManager.GetString("FileRequired", resourceCulture);
            }
        }
        
        public static string HttpsSettingsTitle {
            get {
                return ResourceManager.GetString("HttpsSettingsTitle", resourceCulture);
            }
        }
        
        public static string HttpsTip {
            get {
                return ResourceManager.GetString("HttpsTip", resourceCulture);
            }
        }
        
        public static string InvalidHttpsSettings {
            get {
                return ResourceManager.GetString("InvalidHttpsSettings", resourceCulture);
            }
        }
        
        public static string PathBackUpFile {
            get {
                return ResourceManager.GetString("PathBackUpFile", resourceCulture);
            }
        }
        
        public static string ReloadPage {
            get {
                return ResourceManager.GetString("ReloadPage", resourceCulture);
            }
        }
        
        public static string GoToMainAddress {
            get {
                return ResourceManager.GetString("GoToMainAddress", resourceCulture);
            }
        }
    }
}
