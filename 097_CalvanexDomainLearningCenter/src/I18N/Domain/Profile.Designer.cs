namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Profile strings of Calvanex.I18N.Domain;
    ///   Profile.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Profile {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Profile() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.Profile", typeof(Profile).Assembly);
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

        public static string AccessGroup {
            get {
                return ResourceManager.GetString("AccessGroup", resourceCulture);
            }
        }

        public static string AllowExam {
            get {
                return ResourceManager.GetString("AllowExam", resourceCulture);
            }
        }

        public static string AllowExamPreparation {
            get {
                return ResourceManager.GetString("AllowExamPreparation", resourceCulture);
            }
        }

        public static string AllowNavigateQuestions {
            get {
                return ResourceManager.GetString("AllowNavigateQuestions", resourceCulture);
            }
        }

        public static string ExamTimeLimit {
            get {
                return ResourceManager.GetString("ExamTimeLimit", resourceCulture);
            }
        }

        public static string ExamTimeLimitInvalid {
            get {
                return ResourceManager.GetString("ExamTimeLimitInvalid", resourceCulture);
            }
        }

        public static string ExamTimeRestriction {
            get {
                return ResourceManager.GetString("ExamTimeRestriction", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string NoGlobalProfile {
            get {
                return ResourceManager.GetString("NoGlobalProfile", resourceCulture);
            }
        }

        public static string Profiles {
            get {
                return ResourceManager.GetString("Profiles", resourceCulture);
            }
        }

        public static string RandomAnswersOrder {
            get {
                return ResourceManager.GetString("RandomAnswersOrder", resourceCulture);
            }
        }

        public static string Tooltip {
            get {
                return ResourceManager.GetString("Tooltip", resourceCulture);
            }
        }

        public static string UILocale {
            get {
                return ResourceManager.GetString("UILocale", resourceCulture);
            }
        }

        public static string ExamArea {
            get {
                return ResourceManager.GetString("ExamArea", resourceCulture);
            }
        }
        
    }
}
