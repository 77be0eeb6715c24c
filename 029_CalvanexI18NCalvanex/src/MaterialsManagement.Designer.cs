namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the MaterialsManagement strings of Calvanex.I18N.Calvanex;
    ///   MaterialsManagement.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MaterialsManagement {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal MaterialsManagement() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.MaterialsManagement", typeof(MaterialsManagement).Assembly);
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

        public static string Activity {
            get {
                return ResourceManager.GetString("Activity", resourceCulture);
            }
        }

        public static string AddMediaContent {
            get {
                return ResourceManager.GetString("AddMediaContent", resourceCulture);
            }
        }

        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }

        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }

        public static string CourseSearch {
            get {
                return ResourceManager.GetString("CourseSearch", resourceCulture);
            }
        }

        public static string CoursesHeader {
            get {
                return ResourceManager.GetString("CoursesHeader", resourceCulture);
            }
        }

        public static string DeleteOldVersionMediaConfirm {
            get {
                return ResourceManager.GetString("DeleteOldVersionMediaConfirm", resourceCulture);
            }
        }

        public static string DisableTitle {
            get {
                return ResourceManager.GetString("DisableTitle", resourceCulture);
            }
        }

        public static string EnableTitle {
            get {
                return ResourceManager.GetString("EnableTitle", resourceCulture);
            }
        }

        public static string Exists {
            get {
                return ResourceManager.GetString("Exists", resourceCulture);
            }
        }

        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }

        public static string IsActive {
            get {
                return ResourceManager.GetString("IsActive", resourceCulture);
            }
        }

        public static string IsStored {
            get {
                return ResourceManager.GetString("IsStored", resourceCulture);
            }
        }

        public static string MaterialTitle {
            get {
                return ResourceManager.GetString("MaterialTitle", resourceCulture);
            }
        }

        public static string MediaContentFromCourseHeader {
            get {
                return ResourceManager.GetString("MediaContentFromCourseHeader", resourceCulture);
            }
        }

        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }

        public static string Period {
            get {
                return ResourceManager.GetString("Period", resourceCulture);
            }
        }

        public static string PeriodBegin {
            get {
                return ResourceManager.GetString("PeriodBegin", resourceCulture);
            }
        }

        public static string PeriodEnd {
            get {
                return ResourceManager.GetString("PeriodEnd", resourceCulture);
            }
        }

        public static string RemoveMediaContent {
            get {
                return ResourceManager.GetString("RemoveMediaContent", resourceCulture);
            }
        }

        public static string RemoveOldVersionMediaContent {
            get {
                return ResourceManager.GetString("RemoveOldVersionMediaContent", resourceCulture);
            }
        }

        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }

        public static string SharingDisableTitle {
            get {
                return ResourceManager.GetString("SharingDisableTitle", resourceCulture);
            }
        }

        public static string SharingEnableTitle {
            get {
                return ResourceManager.GetString("SharingEnableTitle", resourceCulture);
            }
        }

        public static string SharingMaterial {
            get {
                return ResourceManager.GetString("SharingMaterial", resourceCulture);
            }
        }

        public static string SwitchedOff {
            get {
                return ResourceManager.GetString("SwitchedOff", resourceCulture);
            }
        }

        public static string SwitchedOn {
            get {
                return ResourceManager.GetString("SwitchedOn", resourceCulture);
            }
        }

        public static string Timestamp {
            get {
                return ResourceManager.GetString("Timestamp", resourceCulture);
            }
        }

        public static string TrainingsHeader {
            get {
                return ResourceManager.GetString("TrainingsHeader", resourceCulture);
            }
        }

        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }

        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
    }
}
