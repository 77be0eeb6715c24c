namespace Calvanex.Subdivisions.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of WorkShifts (missing from the checkout; each key the views
    ///   read, its value the key's own name, in WorkShifts.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class WorkShifts {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal WorkShifts() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Subdivisions.I18N.WorkShifts", typeof(WorkShifts).Assembly);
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
        
        public static string Editing {
            get {
                return ResourceManager.GetString("Editing", resourceCulture);
            }
        }
        
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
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
        
        public static string WorkShiftsTitle {
            get {
                return ResourceManager.GetString("WorkShiftsTitle", resourceCulture);
            }
        }
    }
}
