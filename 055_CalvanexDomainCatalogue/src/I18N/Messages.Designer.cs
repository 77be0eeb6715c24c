namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   Messages.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Messages {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Messages() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.Messages", typeof(Messages).Assembly);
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

        public static string CourseExamFileDoesNotExist {
            get {
                return ResourceManager.GetString("CourseExamFileDoesNotExist", resourceCulture);
            }
        }

        public static string CourseFileDoesNotExist {
            get {
                return ResourceManager.GetString("CourseFileDoesNotExist", resourceCulture);
            }
        }

        public static string CoursePreparationFileDoesNotExist {
            get {
                return ResourceManager.GetString("CoursePreparationFileDoesNotExist", resourceCulture);
            }
        }

        public static string DocumentHeadingMissing {
            get {
                return ResourceManager.GetString("DocumentHeadingMissing", resourceCulture);
            }
        }

        public static string EmptyQuestions {
            get {
                return ResourceManager.GetString("EmptyQuestions", resourceCulture);
            }
        }

        public static string NotEnoughCourseQuestions {
            get {
                return ResourceManager.GetString("NotEnoughCourseQuestions", resourceCulture);
            }
        }

        public static string NotEnoughGroupQuestionsGeneralMessage {
            get {
                return ResourceManager.GetString("NotEnoughGroupQuestionsGeneralMessage", resourceCulture);
            }
        }

        public static string NotEnoughQuestionsForCourseInThemeException {
            get {
                return ResourceManager.GetString("NotEnoughQuestionsForCourseInThemeException", resourceCulture);
            }
        }

        public static string NotEnoughTopicQuestions {
            get {
                return ResourceManager.GetString("NotEnoughTopicQuestions", resourceCulture);
            }
        }

        public static string NotEnoughTopicQuestionsExtended {
            get {
                return ResourceManager.GetString("NotEnoughTopicQuestionsExtended", resourceCulture);
            }
        }

        public static string TopicDoesNotExist {
            get {
                return ResourceManager.GetString("TopicDoesNotExist", resourceCulture);
            }
        }
    

        public static string TestEntryDeactivated {
            get {
                return ResourceManager.GetString("TestEntryDeactivated", resourceCulture);
            }
        }

        public static string TestEntryUnshared {
            get {
                return ResourceManager.GetString("TestEntryUnshared", resourceCulture);
            }
        }

        public static string UserNotPermitedToShareUnshareCourses {
            get {
                return ResourceManager.GetString("UserNotPermitedToShareUnshareCourses", resourceCulture);
            }
        }

    }
}
