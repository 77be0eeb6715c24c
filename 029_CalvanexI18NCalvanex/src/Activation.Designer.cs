namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of Activation (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/Activation.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Activation {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Activation() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Activation", typeof(Activation).Assembly);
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
        
        
        public static string ActivationCompleted {
            get {
                return ResourceManager.GetString("ActivationCompleted", resourceCulture);
            }
        }
        
        public static string ActivationFailed1 {
            get {
                return ResourceManager.GetString("ActivationFailed1", resourceCulture);
            }
        }
        
        public static string ActivationFailed2 {
            get {
                return ResourceManager.GetString("ActivationFailed2", resourceCulture);
            }
        }
        
        public static string ActivationKey {
            get {
                return ResourceManager.GetString("ActivationKey", resourceCulture);
            }
        }
        
        public static string ActivationNumber {
            get {
                return ResourceManager.GetString("ActivationNumber", resourceCulture);
            }
        }
        
        public static string ActivationState {
            get {
                return ResourceManager.GetString("ActivationState", resourceCulture);
            }
        }
        
        public static string ActivationSuccess {
            get {
                return ResourceManager.GetString("ActivationSuccess", resourceCulture);
            }
        }
        
        public static string ActivationType {
            get {
                return ResourceManager.GetString("ActivationType", resourceCulture);
            }
        }
        
        public static string ActivatonHeader {
            get {
                return ResourceManager.GetString("ActivatonHeader", resourceCulture);
            }
        }
        
        public static string ActivatonText {
            get {
                return ResourceManager.GetString("ActivatonText", resourceCulture);
            }
        }
        
        public static string BindingKey {
            get {
                return ResourceManager.GetString("BindingKey", resourceCulture);
            }
        }
        
        public static string ByEmail {
            get {
                return ResourceManager.GetString("ByEmail", resourceCulture);
            }
        }
        
        public static string ByInternet {
            get {
                return ResourceManager.GetString("ByInternet", resourceCulture);
            }
        }
        
        public static string ExclusiveMode {
            get {
                return ResourceManager.GetString("ExclusiveMode", resourceCulture);
            }
        }
        
        public static string Expired {
            get {
                return ResourceManager.GetString("Expired", resourceCulture);
            }
        }
        
        public static string InvalidKey {
            get {
                return ResourceManager.GetString("InvalidKey", resourceCulture);
            }
        }
        
        public static string LicenceExpires {
            get {
                return ResourceManager.GetString("LicenceExpires", resourceCulture);
            }
        }
        
        public static string Message1 {
            get {
                return ResourceManager.GetString("Message1", resourceCulture);
            }
        }
        
        public static string Message3 {
            get {
                return ResourceManager.GetString("Message3", resourceCulture);
            }
        }
        
        public static string Message4 {
            get {
                return ResourceManager.GetString("Message4", resourceCulture);
            }
        }
        
        public static string NotLimited {
            get {
                return ResourceManager.GetString("NotLimited", resourceCulture);
            }
        }
        
        public static string Reactivation {
            get {
                return ResourceManager.GetString("Reactivation", resourceCulture);
            }
        }
        
        public static string Step1 {
            get {
                return ResourceManager.GetString("Step1", resourceCulture);
            }
        }
        
        public static string Step2 {
            get {
                return ResourceManager.GetString("Step2", resourceCulture);
            }
        }
        
        public static string Trial {
            get {
                return ResourceManager.GetString("Trial", resourceCulture);
            }
        }
        
        public static string UsersCount {
            get {
                return ResourceManager.GetString("UsersCount", resourceCulture);
            }
        }
    }
}
