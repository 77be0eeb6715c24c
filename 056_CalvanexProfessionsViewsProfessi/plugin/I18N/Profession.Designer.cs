namespace Calvanex.Professions.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of Profession (missing from the checkout; each key the views
    ///   read, its value the key's own name, in Profession.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Profession {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Profession() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Professions.I18N.Profession", typeof(Profession).Assembly);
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
        
        public static string AddItem {
            get {
                return ResourceManager.GetString("AddItem", resourceCulture);
            }
        }
        
        public static string AddSubdivisions {
            get {
                return ResourceManager.GetString("AddSubdivisions", resourceCulture);
            }
        }
        
        public static string AddingSubdivisions {
            get {
                return ResourceManager.GetString("AddingSubdivisions", resourceCulture);
            }
        }
        
        public static string AlternativeName {
            get {
                return ResourceManager.GetString("AlternativeName", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string ChooseBriefingBtn {
            get {
                return ResourceManager.GetString("ChooseBriefingBtn", resourceCulture);
            }
        }
        
        public static string ChooseBriefingsBtn {
            get {
                return ResourceManager.GetString("ChooseBriefingsBtn", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
        
        public static string DialogTitleCreateProfession {
            get {
                return ResourceManager.GetString("DialogTitleCreateProfession", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NoWorkersSelected {
            get {
                return ResourceManager.GetString("NoWorkersSelected", resourceCulture);
            }
        }
        
        public static string Professions {
            get {
                return ResourceManager.GetString("Professions", resourceCulture);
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
        
        public static string SelectPreshiftBriefings {
            get {
                return ResourceManager.GetString("SelectPreshiftBriefings", resourceCulture);
            }
        }
        
        public static string WrongAddSubdivisions {
            get {
                return ResourceManager.GetString("WrongAddSubdivisions", resourceCulture);
            }
        }
    }
}
