namespace Calvanex.Subdivisions.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of Subdivisions (missing from the checkout; each key the views
    ///   read, its value the key's own name, in Subdivisions.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Subdivisions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Subdivisions() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Subdivisions.I18N.Subdivisions", typeof(Subdivisions).Assembly);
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
        
        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
        
        public static string DialogTitleCreateSubdivision {
            get {
                return ResourceManager.GetString("DialogTitleCreateSubdivision", resourceCulture);
            }
        }
        
        public static string Editing {
            get {
                return ResourceManager.GetString("Editing", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NoSystemUsers {
            get {
                return ResourceManager.GetString("NoSystemUsers", resourceCulture);
            }
        }
        
        public static string OrderInSubdivisionsStructure {
            get {
                return ResourceManager.GetString("OrderInSubdivisionsStructure", resourceCulture);
            }
        }
        
        public static string SubdivisionsTitle {
            get {
                return ResourceManager.GetString("SubdivisionsTitle", resourceCulture);
            }
        }
        
        public static string SuccessfullyCreatedMsg {
            get {
                return ResourceManager.GetString("SuccessfullyCreatedMsg", resourceCulture);
            }
        }
        
        public static string SuccessfullyDeletedMsg {
            get {
                return ResourceManager.GetString("SuccessfullyDeletedMsg", resourceCulture);
            }
        }
        
        public static string SuccessfullyUpdatedMsg {
            get {
                return ResourceManager.GetString("SuccessfullyUpdatedMsg", resourceCulture);
            }
        }
        
        public static string SystemUsers {
            get {
                return ResourceManager.GetString("SystemUsers", resourceCulture);
            }
        }
        
        public static string Terminals {
            get {
                return ResourceManager.GetString("Terminals", resourceCulture);
            }
        }
    }
}
