namespace Calvanex.I18N.Courses {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Courses strings of Calvanex.I18N.Courses;
    ///   Courses.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Courses {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Courses() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Courses.Courses", typeof(Courses).Assembly);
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

        public static string CourseDoesNotExist {
            get {
                return ResourceManager.GetString("CourseDoesNotExist", resourceCulture);
            }
        }

        public static string PersonalGeneratedExamArea {
            get {
                return ResourceManager.GetString("PersonalGeneratedExamArea", resourceCulture);
            }
        }

        public static string PersonalKnowledgeArea {
            get {
                return ResourceManager.GetString("PersonalKnowledgeArea", resourceCulture);
            }
        }

        public static string PersonalNormativeArea {
            get {
                return ResourceManager.GetString("PersonalNormativeArea", resourceCulture);
            }
        }

        public static string PersonalNormativeDefaultExamArea {
            get {
                return ResourceManager.GetString("PersonalNormativeDefaultExamArea", resourceCulture);
            }
        }

        public static string PersonalUploadedExamArea {
            get {
                return ResourceManager.GetString("PersonalUploadedExamArea", resourceCulture);
            }
        }
    }
}
