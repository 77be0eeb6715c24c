namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of About (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/About.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class About {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal About() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.About", typeof(About).Assembly);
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
        
        
        public static string AboutTitle {
            get {
                return ResourceManager.GetString("AboutTitle", resourceCulture);
            }
        }
        
        public static string Activation {
            get {
                return ResourceManager.GetString("Activation", resourceCulture);
            }
        }
        
        public static string ActivationCompleted {
            get {
                return ResourceManager.GetString("ActivationCompleted", resourceCulture);
            }
        }
        
        public static string ActivationCount {
            get {
                return ResourceManager.GetString("ActivationCount", resourceCulture);
            }
        }
        
        public static string ActivationNumber {
            get {
                return ResourceManager.GetString("ActivationNumber", resourceCulture);
            }
        }
        
        public static string ActivationUncompleted {
            get {
                return ResourceManager.GetString("ActivationUncompleted", resourceCulture);
            }
        }
        
        public static string BindingKey {
            get {
                return ResourceManager.GetString("BindingKey", resourceCulture);
            }
        }
        
        public static string Browser {
            get {
                return ResourceManager.GetString("Browser", resourceCulture);
            }
        }
        
        public static string BrowserInfo {
            get {
                return ResourceManager.GetString("BrowserInfo", resourceCulture);
            }
        }
        
        public static string CurrentTime {
            get {
                return ResourceManager.GetString("CurrentTime", resourceCulture);
            }
        }
        
        public static string CurrentUtcTime {
            get {
                return ResourceManager.GetString("CurrentUtcTime", resourceCulture);
            }
        }
        
        public static string DbServerAddress {
            get {
                return ResourceManager.GetString("DbServerAddress", resourceCulture);
            }
        }
        
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        public static string Distr {
            get {
                return ResourceManager.GetString("Distr", resourceCulture);
            }
        }
        
        public static string EndTrial {
            get {
                return ResourceManager.GetString("EndTrial", resourceCulture);
            }
        }
        
        public static string EntryDate {
            get {
                return ResourceManager.GetString("EntryDate", resourceCulture);
            }
        }
        
        public static string ExclusiveMode {
            get {
                return ResourceManager.GetString("ExclusiveMode", resourceCulture);
            }
        }
        
        public static string GodModIsOn {
            get {
                return ResourceManager.GetString("GodModIsOn", resourceCulture);
            }
        }
        
        public static string GodModTitle {
            get {
                return ResourceManager.GetString("GodModTitle", resourceCulture);
            }
        }
        
        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }
        
        public static string IPAdd {
            get {
                return ResourceManager.GetString("IPAdd", resourceCulture);
            }
        }
        
        public static string InstPath {
            get {
                return ResourceManager.GetString("InstPath", resourceCulture);
            }
        }
        
        public static string LastActivation {
            get {
                return ResourceManager.GetString("LastActivation", resourceCulture);
            }
        }
        
        public static string LastBackup {
            get {
                return ResourceManager.GetString("LastBackup", resourceCulture);
            }
        }
        
        public static string LastUpdate {
            get {
                return ResourceManager.GetString("LastUpdate", resourceCulture);
            }
        }
        
        public static string LicenseHolder {
            get {
                return ResourceManager.GetString("LicenseHolder", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string MobileSubscription {
            get {
                return ResourceManager.GetString("MobileSubscription", resourceCulture);
            }
        }
        
        public static string NodeId {
            get {
                return ResourceManager.GetString("NodeId", resourceCulture);
            }
        }
        
        public static string NotLimited {
            get {
                return ResourceManager.GetString("NotLimited", resourceCulture);
            }
        }
        
        public static string OS {
            get {
                return ResourceManager.GetString("OS", resourceCulture);
            }
        }
        
        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
        
        public static string SubscriptionCountCourses {
            get {
                return ResourceManager.GetString("SubscriptionCountCourses", resourceCulture);
            }
        }
        
        public static string SubscriptionDateEnd {
            get {
                return ResourceManager.GetString("SubscriptionDateEnd", resourceCulture);
            }
        }
        
        public static string Token {
            get {
                return ResourceManager.GetString("Token", resourceCulture);
            }
        }
        
        public static string TrialPeriod {
            get {
                return ResourceManager.GetString("TrialPeriod", resourceCulture);
            }
        }
        
        public static string TrialPeriodExp {
            get {
                return ResourceManager.GetString("TrialPeriodExp", resourceCulture);
            }
        }
        
        public static string UsedWorkplaceCount {
            get {
                return ResourceManager.GetString("UsedWorkplaceCount", resourceCulture);
            }
        }
        
        public static string UsedWorkplaceCount1 {
            get {
                return ResourceManager.GetString("UsedWorkplaceCount1", resourceCulture);
            }
        }
        
        public static string UserGuide {
            get {
                return ResourceManager.GetString("UserGuide", resourceCulture);
            }
        }
        
        public static string UserGuideLink {
            get {
                return ResourceManager.GetString("UserGuideLink", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string WorkplaceCount {
            get {
                return ResourceManager.GetString("WorkplaceCount", resourceCulture);
            }
        }
    }
}
