namespace Calvanex.Programs.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of Briefings (missing from the checkout; each key the views
    ///   read, its value the key's own name, in Briefings.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Briefings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Briefings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Programs.I18N.Briefings", typeof(Briefings).Assembly);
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
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string ChooseBriefingsBtn {
            get {
                return ResourceManager.GetString("ChooseBriefingsBtn", resourceCulture);
            }
        }
        
        public static string ChooseInstructionsBtn {
            get {
                return ResourceManager.GetString("ChooseInstructionsBtn", resourceCulture);
            }
        }
        
        public static string CustomizableBriefingType {
            get {
                return ResourceManager.GetString("CustomizableBriefingType", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string Profession {
            get {
                return ResourceManager.GetString("Profession", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string SelectBriefings {
            get {
                return ResourceManager.GetString("SelectBriefings", resourceCulture);
            }
        }
        
        public static string SelectInstructions {
            get {
                return ResourceManager.GetString("SelectInstructions", resourceCulture);
            }
        }
    }
}
