namespace Calvanex.ServerManagement.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of SmtpSettings (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in SmtpSettings.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SmtpSettings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SmtpSettings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.ServerManagement.I18N.SmtpSettings", typeof(SmtpSettings).Assembly);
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
        
        
        public static string AddSmtpSettings {
            get {
                return ResourceManager.GetString("AddSmtpSettings", resourceCulture);
            }
        }
        
        public static string BaseSettings {
            get {
                return ResourceManager.GetString("BaseSettings", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string ChooseSmtpSettings {
            get {
                return ResourceManager.GetString("ChooseSmtpSettings", resourceCulture);
            }
        }
        
        public static string DeleteConfirm {
            get {
                return ResourceManager.GetString("DeleteConfirm", resourceCulture);
            }
        }
        
        public static string DeleteSmtpSettings {
            get {
                return ResourceManager.GetString("DeleteSmtpSettings", resourceCulture);
            }
        }
        
        public static string EditSmtpSettings {
            get {
                return ResourceManager.GetString("EditSmtpSettings", resourceCulture);
            }
        }
        
        public static string LoginPlaceholder {
            get {
                return ResourceManager.GetString("LoginPlaceholder", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        public static string SendTestMessage {
            get {
                return ResourceManager.GetString("SendTestMessage", resourceCulture);
            }
        }
        
        public static string SmtpSettingsTitle {
            get {
                return ResourceManager.GetString("SmtpSettingsTitle", resourceCulture);
            }
        }
        
        public static string SmtpSettingses {
            get {
                return ResourceManager.GetString("SmtpSettingses", resourceCulture);
            }
        }
        
        public static string TestEmailValidationError {
            get {
                return ResourceManager.GetString("TestEmailValidationError", resourceCulture);
            }
        }
    }
}
