namespace Calvanex.ServerManagement.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of Activation (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Activation.resx).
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.ServerManagement.I18N.Activation", typeof(Activation).Assembly);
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
        
        
        public static string ActivationAccomplished {
            get {
                return ResourceManager.GetString("ActivationAccomplished", resourceCulture);
            }
        }
        
        public static string ActivationFailed {
            get {
                return ResourceManager.GetString("ActivationFailed", resourceCulture);
            }
        }
        
        public static string ActivationHeader {
            get {
                return ResourceManager.GetString("ActivationHeader", resourceCulture);
            }
        }
        
        public static string ActivationIsNotAccomplished {
            get {
                return ResourceManager.GetString("ActivationIsNotAccomplished", resourceCulture);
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
        
        public static string ByEmailOrPhone {
            get {
                return ResourceManager.GetString("ByEmailOrPhone", resourceCulture);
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
        
        public static string LicenseExpires {
            get {
                return ResourceManager.GetString("LicenseExpires", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string Reactivation {
            get {
                return ResourceManager.GetString("Reactivation", resourceCulture);
            }
        }
        
        public static string Step {
            get {
                return ResourceManager.GetString("Step", resourceCulture);
            }
        }
        
        public static string TerminalsCount {
            get {
                return ResourceManager.GetString("TerminalsCount", resourceCulture);
            }
        }
        
        public static string TrialPeriod {
            get {
                return ResourceManager.GetString("TrialPeriod", resourceCulture);
            }
        }
        
        public static string TrialPeriodExpired {
            get {
                return ResourceManager.GetString("TrialPeriodExpired", resourceCulture);
            }
        }
        
        public static string Unlimited {
            get {
                return ResourceManager.GetString("Unlimited", resourceCulture);
            }
        }
    }
}
