namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of MonitoringServiceSettings (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/MonitoringServiceSettings.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MonitoringServiceSettings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal MonitoringServiceSettings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.MonitoringServiceSettings", typeof(MonitoringServiceSettings).Assembly);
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
        
        
        public static string ActivatorProfileButton {
            get {
                return ResourceManager.GetString("ActivatorProfileButton", resourceCulture);
            }
        }
        
        public static string MonitoringServiceSettingsTitle {
            get {
                return ResourceManager.GetString("MonitoringServiceSettingsTitle", resourceCulture);
            }
        }
    }
}
