namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of ImportData (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/ImportData.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ImportData {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ImportData() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.ImportData", typeof(ImportData).Assembly);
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
        
        
        public static string AllowGenProfilesBasedOnCatalogTitle {
            get {
                return ResourceManager.GetString("AllowGenProfilesBasedOnCatalogTitle", resourceCulture);
            }
        }
        
        public static string Attempts {
            get {
                return ResourceManager.GetString("Attempts", resourceCulture);
            }
        }
        
        public static string Courses {
            get {
                return ResourceManager.GetString("Courses", resourceCulture);
            }
        }
        
        public static string Employees {
            get {
                return ResourceManager.GetString("Employees", resourceCulture);
            }
        }
        
        public static string ErrorFormat {
            get {
                return ResourceManager.GetString("ErrorFormat", resourceCulture);
            }
        }
        
        public static string Files {
            get {
                return ResourceManager.GetString("Files", resourceCulture);
            }
        }
        
        public static string FilesEmpty {
            get {
                return ResourceManager.GetString("FilesEmpty", resourceCulture);
            }
        }
        
        public static string HelpMsg {
            get {
                return ResourceManager.GetString("HelpMsg", resourceCulture);
            }
        }
        
        public static string HugeArchivesInfo {
            get {
                return ResourceManager.GetString("HugeArchivesInfo", resourceCulture);
            }
        }
        
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        public static string LoadHugeArchives {
            get {
                return ResourceManager.GetString("LoadHugeArchives", resourceCulture);
            }
        }
        
        public static string Node {
            get {
                return ResourceManager.GetString("Node", resourceCulture);
            }
        }
        
        public static string NotChecked {
            get {
                return ResourceManager.GetString("NotChecked", resourceCulture);
            }
        }
        
        public static string PrepareResult {
            get {
                return ResourceManager.GetString("PrepareResult", resourceCulture);
            }
        }
        
        public static string ProfileAndSettings {
            get {
                return ResourceManager.GetString("ProfileAndSettings", resourceCulture);
            }
        }
        
        public static string SystemUsers {
            get {
                return ResourceManager.GetString("SystemUsers", resourceCulture);
            }
        }
    }
}
