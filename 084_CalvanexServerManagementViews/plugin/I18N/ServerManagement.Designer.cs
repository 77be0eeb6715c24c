namespace Calvanex.ServerManagement.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of ServerManagement (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in ServerManagement.resx).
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.ServerManagement.I18N.ServerManagement", typeof(ServerManagement).Assembly);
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
        
        public static string DialogTitleCreateTerminal {
            get {
                return ResourceManager.GetString("DialogTitleCreateTerminal", resourceCulture);
            }
        }
        
        public static string FileRequired {
            get {
                return ResourceManager.GetString("FileRequired", resourceCulture);
            }
        }
        
        public static string ProxyServerTitle {
            get {
                return ResourceManager.GetString("ProxyServerTitle", resourceCulture);
            }
        }
        
        public static string SslSettingsTitle {
            get {
                return ResourceManager.GetString("SslSettingsTitle", resourceCulture);
            }
        }
        
        public static string SslTip {
            get {
                return ResourceManager.GetString("SslTip", resourceCulture);
            }
        }
        
        public static string ListSystemUsers {
            get {
                return ResourceManager.GetString("ListSystemUsers", resourceCulture);
            }
        }
    }
}
