namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the StudyFlow strings of Calvanex.I18N.Domain;
    ///   StudyFlow.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StudyFlow {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal StudyFlow() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.StudyFlow", typeof(StudyFlow).Assembly);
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

        public static string BeginDate {
            get {
                return ResourceManager.GetString("BeginDate", resourceCulture);
            }
        }

        public static string CloudUrl {
            get {
                return ResourceManager.GetString("CloudUrl", resourceCulture);
            }
        }

        public static string CompanyInfoIsEmpty {
            get {
                return ResourceManager.GetString("CompanyInfoIsEmpty", resourceCulture);
            }
        }

        public static string DefaultStudyFlow {
            get {
                return ResourceManager.GetString("DefaultStudyFlow", resourceCulture);
            }
        }

        public static string EndDate {
            get {
                return ResourceManager.GetString("EndDate", resourceCulture);
            }
        }

        public static string GuidIsEmprty {
            get {
                return ResourceManager.GetString("GuidIsEmprty", resourceCulture);
            }
        }

        public static string IsNull {
            get {
                return ResourceManager.GetString("IsNull", resourceCulture);
            }
        }

        public static string NewDefaultStudyFlow {
            get {
                return ResourceManager.GetString("NewDefaultStudyFlow", resourceCulture);
            }
        }
    }
}
