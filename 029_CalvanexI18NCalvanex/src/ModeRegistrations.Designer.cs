namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of ModeRegistrations (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/ModeRegistrations.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ModeRegistrations {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ModeRegistrations() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.ModeRegistrations", typeof(ModeRegistrations).Assembly);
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
        
        
        public static string Display {
            get {
                return ResourceManager.GetString("Display", resourceCulture);
            }
        }
        
        public static string OnlySelectionFromList {
            get {
                return ResourceManager.GetString("OnlySelectionFromList", resourceCulture);
            }
        }
        
        public static string RegistrationFields {
            get {
                return ResourceManager.GetString("RegistrationFields", resourceCulture);
            }
        }
        
        public static string RequiredFill {
            get {
                return ResourceManager.GetString("RequiredFill", resourceCulture);
            }
        }
    }
}
