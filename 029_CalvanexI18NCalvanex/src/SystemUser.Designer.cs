namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of SystemUser (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/SystemUser.resx).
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.SystemUser", typeof(SystemUser).Assembly);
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
        
        
        public static string AllowedGroupsOnNode {
            get {
                return ResourceManager.GetString("AllowedGroupsOnNode", resourceCulture);
            }
        }
        
        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteAccessLevel {
            get {
                return ResourceManager.GetString("ConfirmDeleteAccessLevel", resourceCulture);
            }
        }
        
        public static string CountSelectedSystemUsers {
            get {
                return ResourceManager.GetString("CountSelectedSystemUsers", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string CreateAccessLevel {
            get {
                return ResourceManager.GetString("CreateAccessLevel", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string GroupsBtn {
            get {
                return ResourceManager.GetString("GroupsBtn", resourceCulture);
            }
        }
        
        public static string IsBlocked {
            get {
                return ResourceManager.GetString("IsBlocked", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string LoginRestricted {
            get {
                return ResourceManager.GetString("LoginRestricted", resourceCulture);
            }
        }
        
        public static string MassEdit {
            get {
                return ResourceManager.GetString("MassEdit", resourceCulture);
            }
        }
        
        public static string MassEditButton {
            get {
                return ResourceManager.GetString("MassEditButton", resourceCulture);
            }
        }
        
        public static string NoSystemUsersSelected {
            get {
                return ResourceManager.GetString("NoSystemUsersSelected", resourceCulture);
            }
        }
        
        public static string Nodes {
            get {
                return ResourceManager.GetString("Nodes", resourceCulture);
            }
        }
        
        public static string Roles {
            get {
                return ResourceManager.GetString("Roles", resourceCulture);
            }
        }
    }
}
