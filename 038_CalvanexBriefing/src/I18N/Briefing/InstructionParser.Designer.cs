namespace Calvanex.I18N.Briefing {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the InstructionParser strings of
    ///   Calvanex.I18N.Briefing; InstructionParser.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class InstructionParser {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal InstructionParser() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Briefing.InstructionParser", typeof(InstructionParser).Assembly);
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

        public static string AnswerIscorrectValueWrong {
            get {
                return ResourceManager.GetString("AnswerIscorrectValueWrong", resourceCulture);
            }
        }

        public static string AnswersIndexWrongOrder {
            get {
                return ResourceManager.GetString("AnswersIndexWrongOrder", resourceCulture);
            }
        }

        public static string EmptyAnswerText {
            get {
                return ResourceManager.GetString("EmptyAnswerText", resourceCulture);
            }
        }

        public static string EmptyQuestionText {
            get {
                return ResourceManager.GetString("EmptyQuestionText", resourceCulture);
            }
        }

        public static string InPossition {
            get {
                return ResourceManager.GetString("InPossition", resourceCulture);
            }
        }

        public static string InStartPossition {
            get {
                return ResourceManager.GetString("InStartPossition", resourceCulture);
            }
        }

        public static string MultipleImagesInCell {
            get {
                return ResourceManager.GetString("MultipleImagesInCell", resourceCulture);
            }
        }

        public static string NoAnswerForQuestion {
            get {
                return ResourceManager.GetString("NoAnswerForQuestion", resourceCulture);
            }
        }

        public static string NoCorrectAnswerForQuestion {
            get {
                return ResourceManager.GetString("NoCorrectAnswerForQuestion", resourceCulture);
            }
        }

        public static string QuestionThridColumnMustBeEmpty {
            get {
                return ResourceManager.GetString("QuestionThridColumnMustBeEmpty", resourceCulture);
            }
        }

        public static string WithIndex {
            get {
                return ResourceManager.GetString("WithIndex", resourceCulture);
            }
        }

        public static string WrongAnswerIndex {
            get {
                return ResourceManager.GetString("WrongAnswerIndex", resourceCulture);
            }
        }

        public static string WrongQuestionIndex {
            get {
                return ResourceManager.GetString("WrongQuestionIndex", resourceCulture);
            }
        }

        public static string WrongValueInCell {
            get {
                return ResourceManager.GetString("WrongValueInCell", resourceCulture);
            }
        }
    }
}
