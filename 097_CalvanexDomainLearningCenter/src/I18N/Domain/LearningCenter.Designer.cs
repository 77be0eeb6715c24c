namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the LearningCenter strings of Calvanex.I18N.Domain;
    ///   LearningCenter.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LearningCenter {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LearningCenter() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.LearningCenter", typeof(LearningCenter).Assembly);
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

        public static string AreaProfileNameTemplate {
            get {
                return ResourceManager.GetString("AreaProfileNameTemplate", resourceCulture);
            }
        }

        public static string DefaultAccessLevelName {
            get {
                return ResourceManager.GetString("DefaultAccessLevelName", resourceCulture);
            }
        }

        public static string DefaultAdminsGroupName {
            get {
                return ResourceManager.GetString("DefaultAdminsGroupName", resourceCulture);
            }
        }

        public static string DefaultExamSettings {
            get {
                return ResourceManager.GetString("DefaultExamSettings", resourceCulture);
            }
        }

        public static string DefaultGroupDescription {
            get {
                return ResourceManager.GetString("DefaultGroupDescription", resourceCulture);
            }
        }

        public static string DefaultGroupName {
            get {
                return ResourceManager.GetString("DefaultGroupName", resourceCulture);
            }
        }

        public static string DefaultProfileName {
            get {
                return ResourceManager.GetString("DefaultProfileName", resourceCulture);
            }
        }

        public static string DefaultTeachersGroupName {
            get {
                return ResourceManager.GetString("DefaultTeachersGroupName", resourceCulture);
            }
        }

        public static string InvalidRawAssignProfiles4Employees {
            get {
                return ResourceManager.GetString("InvalidRawAssignProfiles4Employees", resourceCulture);
            }
        }

        public static string MissingInTheSystemNotification {
            get {
                return ResourceManager.GetString("MissingInTheSystemNotification", resourceCulture);
            }
        }

        public static string NotPassed {
            get {
                return ResourceManager.GetString("NotPassed", resourceCulture);
            }
        }

        public static string NotPassedProfiles {
            get {
                return ResourceManager.GetString("NotPassedProfiles", resourceCulture);
            }
        }

        public static string OnlyEmployeesWithAllPassedProfiles {
            get {
                return ResourceManager.GetString("OnlyEmployeesWithAllPassedProfiles", resourceCulture);
            }
        }

        public static string OnlyUnscheduledProfiles {
            get {
                return ResourceManager.GetString("OnlyUnscheduledProfiles", resourceCulture);
            }
        }

        public static string ProfessionProfileNameTemplate {
            get {
                return ResourceManager.GetString("ProfessionProfileNameTemplate", resourceCulture);
            }
        }

        public static string StudyFlowDefaultDescription {
            get {
                return ResourceManager.GetString("StudyFlowDefaultDescription", resourceCulture);
            }
        }

        public static string StudyFlowDoesNotExist {
            get {
                return ResourceManager.GetString("StudyFlowDoesNotExist", resourceCulture);
            }
        }

        public static string StudyFlowWithEmptyCloudUrl {
            get {
                return ResourceManager.GetString("StudyFlowWithEmptyCloudUrl", resourceCulture);
            }
        }
    }
}
