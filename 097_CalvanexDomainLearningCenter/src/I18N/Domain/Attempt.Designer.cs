namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Attempt strings of Calvanex.I18N.Domain;
    ///   Attempt.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Attempt {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Attempt() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.Attempt", typeof(Attempt).Assembly);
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

        public static string Answer {
            get {
                return ResourceManager.GetString("Answer", resourceCulture);
            }
        }

        public static string AnswerCorrect {
            get {
                return ResourceManager.GetString("AnswerCorrect", resourceCulture);
            }
        }

        public static string CorrectAnswer {
            get {
                return ResourceManager.GetString("CorrectAnswer", resourceCulture);
            }
        }

        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }

        public static string IncorrectAnswer {
            get {
                return ResourceManager.GetString("IncorrectAnswer", resourceCulture);
            }
        }

        public static string Job {
            get {
                return ResourceManager.GetString("Job", resourceCulture);
            }
        }

        public static string MaxErrors {
            get {
                return ResourceManager.GetString("MaxErrors", resourceCulture);
            }
        }

        public static string NotAnswered {
            get {
                return ResourceManager.GetString("NotAnswered", resourceCulture);
            }
        }

        public static string NotPassed {
            get {
                return ResourceManager.GetString("NotPassed", resourceCulture);
            }
        }

        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }

        public static string Passed {
            get {
                return ResourceManager.GetString("Passed", resourceCulture);
            }
        }

        public static string Question {
            get {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }

        public static string ResultReceived {
            get {
                return ResourceManager.GetString("ResultReceived", resourceCulture);
            }
        }

        public static string Ticket {
            get {
                return ResourceManager.GetString("Ticket", resourceCulture);
            }
        }

        public static string NotPassedV2 {
            get {
                return ResourceManager.GetString("NotPassedV2", resourceCulture);
            }
        }

        public static string PassedV2 {
            get {
                return ResourceManager.GetString("PassedV2", resourceCulture);
            }
        }

        public static string SeePhoto {
            get {
                return ResourceManager.GetString("SeePhoto", resourceCulture);
            }
        }
    }
}
