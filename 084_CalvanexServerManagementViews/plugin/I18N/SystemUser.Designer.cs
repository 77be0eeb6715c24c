namespace Calvanex.ServerManagement.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of SystemUser (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in SystemUser.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SystemUser {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SystemUser() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.ServerManagement.I18N.SystemUser", typeof(SystemUser).Assembly);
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
        
        public static string DialogTitleCreateSystemUser {
            get {
                return ResourceManager.GetString("DialogTitleCreateSystemUser", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string UserSuccessfullyUpdated {
            get {
                return ResourceManager.GetString("UserSuccessfullyUpdated", resourceCulture);
            }
        }
        
        public static string UserSuccessfullyDeleted {
            get {
                return ResourceManager.GetString("UserSuccessfullyDeleted", resourceCulture);
            }
        }
        
        public static string UserSuccessfullyAdded {
            get {
                return ResourceManager.GetString("UserSuccessfullyAdded", resourceCulture);
            }
        }
        
        public static string UserFilterSubdivsionPart {
            get {
                return ResourceManager.GetString("UserFilterSubdivsionPart", resourceCulture);
            }
        }
        
        public static string UserFilterShow {
            get {
                return ResourceManager.GetString("UserFilterShow", resourceCulture);
            }
        }
        
        public static string UserFilterRollback {
            get {
                return ResourceManager.GetString("UserFilterRollback", resourceCulture);
            }
        }
        
        public static string UserFilterNamePart {
            get {
                return ResourceManager.GetString("UserFilterNamePart", resourceCulture);
            }
        }
        
        public static string UserFilterHide {
            get {
                return ResourceManager.GetString("UserFilterHide", resourceCulture);
            }
        }
        
        public static string UserFilterApply {
            get {
                return ResourceManager.GetString("UserFilterApply", resourceCulture);
            }
        }
        
        public static string UserFilter {
            get {
                return ResourceManager.GetString("UserFilter", resourceCulture);
            }
        }
        
        public static string Subdivisions {
            get {
                return ResourceManager.GetString("Subdivisions", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string InvalidEmail {
            get {
                return ResourceManager.GetString("InvalidEmail", resourceCulture);
            }
        }
        
        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
    }
}
