namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Employee strings of Calvanex.I18N.Domain;
    ///   Employee.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Employee {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Employee() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.Employee", typeof(Employee).Assembly);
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

        public static string Appointment {
            get {
                return ResourceManager.GetString("Appointment", resourceCulture);
            }
        }

        public static string BulkLoadErrorInLineMessage {
            get {
                return ResourceManager.GetString("BulkLoadErrorInLineMessage", resourceCulture);
            }
        }

        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }

        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }

        public static string EmployeeNotMigrated {
            get {
                return ResourceManager.GetString("EmployeeNotMigrated", resourceCulture);
            }
        }

        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }

        public static string GivenName {
            get {
                return ResourceManager.GetString("GivenName", resourceCulture);
            }
        }

        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }

        public static string IncorrectFileFormatSelected {
            get {
                return ResourceManager.GetString("IncorrectFileFormatSelected", resourceCulture);
            }
        }

        public static string KnowledgeControlReason {
            get {
                return ResourceManager.GetString("KnowledgeControlReason", resourceCulture);
            }
        }

        public static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }

        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }

        public static string MissingFullName {
            get {
                return ResourceManager.GetString("MissingFullName", resourceCulture);
            }
        }

        public static string MissingId {
            get {
                return ResourceManager.GetString("MissingId", resourceCulture);
            }
        }

        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }

        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }

        public static string ProcessingPersonalDataConsentedTextDefault {
            get {
                return ResourceManager.GetString("ProcessingPersonalDataConsentedTextDefault", resourceCulture);
            }
        }

        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }

        public static string ProcessingPersonalDataConfirmedTextDefault {
            get {
                return ResourceManager.GetString("ProcessingPersonalDataConfirmedTextDefault", resourceCulture);
            }
        }
        
        public static string ProcessingPersonalDataSettingsTitle {
            get {
                return ResourceManager.GetString("ProcessingPersonalDataSettingsTitle", resourceCulture);
            }
        }

        public static string ProcessingPersonalDataPolicyUrlText {
            get {
                return ResourceManager.GetString("ProcessingPersonalDataPolicyUrlText", resourceCulture);
            }
        }

        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }

        public static string NameOfGroup {
            get {
                return ResourceManager.GetString("NameOfGroup", resourceCulture);
            }
        }

        public static string Placement {
            get {
                return ResourceManager.GetString("Placement", resourceCulture);
            }
        }
    }
}
