namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Group strings of Calvanex.I18N.Domain;
    ///   Group.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Group {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Group() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.Group", typeof(Group).Assembly);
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

        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        public static string ExamBeginDate {
            get {
                return ResourceManager.GetString("ExamBeginDate", resourceCulture);
            }
        }

        public static string ExamEndDate {
            get {
                return ResourceManager.GetString("ExamEndDate", resourceCulture);
            }
        }

        public static string FriendlyName {
            get {
                return ResourceManager.GetString("FriendlyName", resourceCulture);
            }
        }

        public static string GroupNotExist {
            get {
                return ResourceManager.GetString("GroupNotExist", resourceCulture);
            }
        }

        public static string LoginType {
            get {
                return ResourceManager.GetString("LoginType", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string Prefix {
            get {
                return ResourceManager.GetString("Prefix", resourceCulture);
            }
        }

        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }

        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }

        public static string TitleTreeDialog {
            get {
                return ResourceManager.GetString("TitleTreeDialog", resourceCulture);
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

        public static string AuthSchemes {
            get {
                return ResourceManager.GetString("AuthSchemes", resourceCulture);
            }
        }

        public static string ChooseGroupBtn {
            get {
                return ResourceManager.GetString("ChooseGroupBtn", resourceCulture);
            }
        }

        public static string DurationOfExam {
            get {
                return ResourceManager.GetString("DurationOfExam", resourceCulture);
            }
        }

        public static string DurationOfExamShort {
            get {
                return ResourceManager.GetString("DurationOfExamShort", resourceCulture);
            }
        }

        public static string ExamPeriod {
            get {
                return ResourceManager.GetString("ExamPeriod", resourceCulture);
            }
        }

        public static string IsEmployeeVerificationRequired {
            get {
                return ResourceManager.GetString("IsEmployeeVerificationRequired", resourceCulture);
            }
        }

        public static string ParentGroup {
            get {
                return ResourceManager.GetString("ParentGroup", resourceCulture);
            }
        }

        public static string RequireConfirmationPersonalData {
            get {
                return ResourceManager.GetString("RequireConfirmationPersonalData", resourceCulture);
            }
        }

        public static string RequireConsentProcessingPersonalData {
            get {
                return ResourceManager.GetString("RequireConsentProcessingPersonalData", resourceCulture);
            }
        }

        public static string ResponsibleEmail {
            get {
                return ResourceManager.GetString("ResponsibleEmail", resourceCulture);
            }
        }

        public static string SortingOrder {
            get {
                return ResourceManager.GetString("SortingOrder", resourceCulture);
            }
        }
    }
}
