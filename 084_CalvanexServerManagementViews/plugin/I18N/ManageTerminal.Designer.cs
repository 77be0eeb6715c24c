namespace Calvanex.ServerManagement.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of ManageTerminal (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in ManageTerminal.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ManageTerminal {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ManageTerminal() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.ServerManagement.I18N.ManageTerminal", typeof(ManageTerminal).Assembly);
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
        
        
        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
        
        public static string MainPage {
            get {
                return ResourceManager.GetString("MainPage", resourceCulture);
            }
        }
        
        public static string ManageTerminalsTitle {
            get {
                return ResourceManager.GetString("ManageTerminalsTitle", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string OlimpoksLabel {
            get {
                return ResourceManager.GetString("OlimpoksLabel", resourceCulture);
            }
        }
        
        public static string PinLabel {
            get {
                return ResourceManager.GetString("PinLabel", resourceCulture);
            }
        }
        
        public static string PreshiftBriefingPage {
            get {
                return ResourceManager.GetString("PreshiftBriefingPage", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string PrintVersion {
            get {
                return ResourceManager.GetString("PrintVersion", resourceCulture);
            }
        }
        
        public static string QrCodeTitle {
            get {
                return ResourceManager.GetString("QrCodeTitle", resourceCulture);
            }
        }
        
        public static string RequiredBindingKey {
            get {
                return ResourceManager.GetString("RequiredBindingKey", resourceCulture);
            }
        }
        
        public static string RequiredClientHostInfo {
            get {
                return ResourceManager.GetString("RequiredClientHostInfo", resourceCulture);
            }
        }
        
        public static string RequiredName {
            get {
                return ResourceManager.GetString("RequiredName", resourceCulture);
            }
        }
        
        public static string ServicePort {
            get {
                return ResourceManager.GetString("ServicePort", resourceCulture);
            }
        }
        
        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
        
        public static string StartingPageMode {
            get {
                return ResourceManager.GetString("StartingPageMode", resourceCulture);
            }
        }
        
        public static string SubdivisionsList {
            get {
                return ResourceManager.GetString("SubdivisionsList", resourceCulture);
            }
        }
        
        public static string Terminal {
            get {
                return ResourceManager.GetString("Terminal", resourceCulture);
            }
        }
        
        public static string TerminalIsNotBounded {
            get {
                return ResourceManager.GetString("TerminalIsNotBounded", resourceCulture);
            }
        }
        
        public static string TerminalSuccessfullyDeleted {
            get {
                return ResourceManager.GetString("TerminalSuccessfullyDeleted", resourceCulture);
            }
        }
        
        public static string TerminalSuccessullyCreated {
            get {
                return ResourceManager.GetString("TerminalSuccessullyCreated", resourceCulture);
            }
        }
        
        public static string TerminalType {
            get {
                return ResourceManager.GetString("TerminalType", resourceCulture);
            }
        }
        
        public static string TermnialSuccesfullyUpdate {
            get {
                return ResourceManager.GetString("TermnialSuccesfullyUpdate", resourceCulture);
            }
        }
    }
}
