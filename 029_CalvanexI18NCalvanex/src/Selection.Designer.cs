namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Selection strings of Calvanex.I18N.Calvanex;
    ///   Selection.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Selection {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Selection() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Selection", typeof(Selection).Assembly);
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

        public static string AddTopic {
            get {
                return ResourceManager.GetString("AddTopic", resourceCulture);
            }
        }

        public static string ChosenItemsCount {
            get {
                return ResourceManager.GetString("ChosenItemsCount", resourceCulture);
            }
        }

        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }

        public static string CopySourceType {
            get {
                return ResourceManager.GetString("CopySourceType", resourceCulture);
            }
        }

        public static string CopyTarget {
            get {
                return ResourceManager.GetString("CopyTarget", resourceCulture);
            }
        }

        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }

        public static string NotSelected {
            get {
                return ResourceManager.GetString("NotSelected", resourceCulture);
            }
        }

        public static string Question {
            get {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }

        public static string QuestionText {
            get {
                return ResourceManager.GetString("QuestionText", resourceCulture);
            }
        }

        public static string Questions {
            get {
                return ResourceManager.GetString("Questions", resourceCulture);
            }
        }

        public static string QuestionsInDocuments {
            get {
                return ResourceManager.GetString("QuestionsInDocuments", resourceCulture);
            }
        }

        public static string QuestionsInExcerpt {
            get {
                return ResourceManager.GetString("QuestionsInExcerpt", resourceCulture);
            }
        }

        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        public static string Selections {
            get {
                return ResourceManager.GetString("Selections", resourceCulture);
            }
        }

        public static string ShowQuestion {
            get {
                return ResourceManager.GetString("ShowQuestion", resourceCulture);
            }
        }

        public static string Topic {
            get {
                return ResourceManager.GetString("Topic", resourceCulture);
            }
        }

        public static string Topics {
            get {
                return ResourceManager.GetString("Topics", resourceCulture);
            }
        }

        public static string WorkingWithSelections {
            get {
                return ResourceManager.GetString("WorkingWithSelections", resourceCulture);
            }
        }
    }
}
