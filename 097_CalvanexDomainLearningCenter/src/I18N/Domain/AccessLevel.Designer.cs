namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   Strings of AccessLevel (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in AccessLevel.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AccessLevel {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AccessLevel() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.AccessLevel", typeof(AccessLevel).Assembly);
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
        
        
        public static string AccessLevelSuccessfulyDeleted {
            get {
                return ResourceManager.GetString("AccessLevelSuccessfulyDeleted", resourceCulture);
            }
        }
        
        public static string AppointmentCreationRestrictedStatus {
            get {
                return ResourceManager.GetString("AppointmentCreationRestrictedStatus", resourceCulture);
            }
        }
        
        public static string CompanyCreationRestrictedStatus {
            get {
                return ResourceManager.GetString("CompanyCreationRestrictedStatus", resourceCulture);
            }
        }
        
        public static string ConfirmMassDelete {
            get {
                return ResourceManager.GetString("ConfirmMassDelete", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string GroupCreationRestrictedStatus {
            get {
                return ResourceManager.GetString("GroupCreationRestrictedStatus", resourceCulture);
            }
        }
        
        public static string MassEditButton {
            get {
                return ResourceManager.GetString("MassEditButton", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NoAccessLevelSelected {
            get {
                return ResourceManager.GetString("NoAccessLevelSelected", resourceCulture);
            }
        }
        
        public static string NotFoundAccessLevel {
            get {
                return ResourceManager.GetString("NotFoundAccessLevel", resourceCulture);
            }
        }
        
        public static string RootGroupDeletionRestrictedStatus {
            get {
                return ResourceManager.GetString("RootGroupDeletionRestrictedStatus", resourceCulture);
            }
        }
        
        public static string ValidationErrorAccessLevelNameIsNotUnique {
            get {
                return ResourceManager.GetString("ValidationErrorAccessLevelNameIsNotUnique", resourceCulture);
            }
        }
        
        public static string CountSelectedAccessLevels {
            get {
                return ResourceManager.GetString("CountSelectedAccessLevels", resourceCulture);
            }
        }
        
        public static string GroupSelect {
            get {
                return ResourceManager.GetString("GroupSelect", resourceCulture);
            }
        }
        
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        public static string MassEditTitle {
            get {
                return ResourceManager.GetString("MassEditTitle", resourceCulture);
            }
        }
        
        public static string SaveButton {
            get {
                return ResourceManager.GetString("SaveButton", resourceCulture);
            }
        }
        
        public static string SelectGroup {
            get {
                return ResourceManager.GetString("SelectGroup", resourceCulture);
            }
        }
    }
}
