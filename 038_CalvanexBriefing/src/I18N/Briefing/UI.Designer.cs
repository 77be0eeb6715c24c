namespace Calvanex.I18N.Briefing {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the UI strings of
    ///   Calvanex.I18N.Briefing; UI.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class UI {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal UI() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Briefing.UI", typeof(UI).Assembly);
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

        public static string AlternativeName {
            get {
                return ResourceManager.GetString("AlternativeName", resourceCulture);
            }
        }

        public static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }

        public static string BirthDateIncorrect {
            get {
                return ResourceManager.GetString("BirthDateIncorrect", resourceCulture);
            }
        }

        public static string BirthYear {
            get {
                return ResourceManager.GetString("BirthYear", resourceCulture);
            }
        }

        public static string BirthYearInvalid {
            get {
                return ResourceManager.GetString("BirthYearInvalid", resourceCulture);
            }
        }

        public static string BriefingPeriod {
            get {
                return ResourceManager.GetString("BriefingPeriod", resourceCulture);
            }
        }

        public static string BulkLoadExceptionMessage {
            get {
                return ResourceManager.GetString("BulkLoadExceptionMessage", resourceCulture);
            }
        }

        public static string DownloadCSV {
            get {
                return ResourceManager.GetString("DownloadCSV", resourceCulture);
            }
        }

        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }

        public static string EmailIncorrect {
            get {
                return ResourceManager.GetString("EmailIncorrect", resourceCulture);
            }
        }

        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }

        public static string FullNameTitle {
            get {
                return ResourceManager.GetString("FullNameTitle", resourceCulture);
            }
        }

        public static string InstructorFullName {
            get {
                return ResourceManager.GetString("InstructorFullName", resourceCulture);
            }
        }

        public static string InstructorPosition {
            get {
                return ResourceManager.GetString("InstructorPosition", resourceCulture);
            }
        }

        public static string InstructorSubdivisions {
            get {
                return ResourceManager.GetString("InstructorSubdivisions", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string NoSquiggleBrackets {
            get {
                return ResourceManager.GetString("NoSquiggleBrackets", resourceCulture);
            }
        }

        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }

        public static string PreshiftBriefing {
            get {
                return ResourceManager.GetString("PreshiftBriefing", resourceCulture);
            }
        }

        public static string RequiredDataDoesNotExist {
            get {
                return ResourceManager.GetString("RequiredDataDoesNotExist", resourceCulture);
            }
        }

        public static string RequiredWorkerNumber {
            get {
                return ResourceManager.GetString("RequiredWorkerNumber", resourceCulture);
            }
        }

        public static string SecondName {
            get {
                return ResourceManager.GetString("SecondName", resourceCulture);
            }
        }

        public static string StringLengthIncorrect {
            get {
                return ResourceManager.GetString("StringLengthIncorrect", resourceCulture);
            }
        }

        public static string SubdivisionNotFound {
            get {
                return ResourceManager.GetString("SubdivisionNotFound", resourceCulture);
            }
        }

        public static string ThirdName {
            get {
                return ResourceManager.GetString("ThirdName", resourceCulture);
            }
        }

        public static string TimeLimitInvalid {
            get {
                return ResourceManager.GetString("TimeLimitInvalid", resourceCulture);
            }
        }

        public static string WorkerGivenNameIncorrect {
            get {
                return ResourceManager.GetString("WorkerGivenNameIncorrect", resourceCulture);
            }
        }

        public static string WorkerNameIncorrect {
            get {
                return ResourceManager.GetString("WorkerNameIncorrect", resourceCulture);
            }
        }

        public static string WorkerSurnameIncorrect {
            get {
                return ResourceManager.GetString("WorkerSurnameIncorrect", resourceCulture);
            }
        }
    }
}
