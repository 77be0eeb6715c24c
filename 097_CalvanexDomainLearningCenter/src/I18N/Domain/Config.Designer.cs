namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   Strings of Config (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Config.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Config {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Config() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.Config", typeof(Config).Assembly);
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
        
        
        public static string DetermineGroupsByExamPeriod {
            get {
                return ResourceManager.GetString("DetermineGroupsByExamPeriod", resourceCulture);
            }
        }
        
        public static string DetermineStudyFlowsByExamPeriod {
            get {
                return ResourceManager.GetString("DetermineStudyFlowsByExamPeriod", resourceCulture);
            }
        }
        
        public static string AppliesLmsCssToWholeSystem {
            get {
                return ResourceManager.GetString("AppliesLmsCssToWholeSystem", resourceCulture);
            }
        }
        
        public static string DisplayVirtualKeyboard {
            get {
                return ResourceManager.GetString("DisplayVirtualKeyboard", resourceCulture);
            }
        }
        
        public static string HideBriefingIntroButton {
            get {
                return ResourceManager.GetString("HideBriefingIntroButton", resourceCulture);
            }
        }
        
        public static string HideChangeNodeButton {
            get {
                return ResourceManager.GetString("HideChangeNodeButton", resourceCulture);
            }
        }
        
        public static string HideCompetitionButton {
            get {
                return ResourceManager.GetString("HideCompetitionButton", resourceCulture);
            }
        }
        
        public static string HideExamButton {
            get {
                return ResourceManager.GetString("HideExamButton", resourceCulture);
            }
        }
        
        public static string HidePrepareButton {
            get {
                return ResourceManager.GetString("HidePrepareButton", resourceCulture);
            }
        }
        
        public static string HideSystemManagementButton {
            get {
                return ResourceManager.GetString("HideSystemManagementButton", resourceCulture);
            }
        }
        
        public static string LmsCss {
            get {
                return ResourceManager.GetString("LmsCss", resourceCulture);
            }
        }
    }
}
