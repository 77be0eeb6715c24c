namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   SecurityEventLog.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SecurityEventLog {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SecurityEventLog() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.SecurityEventLog", typeof(SecurityEventLog).Assembly);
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

        public static string AccesDeniedMessage {
            get {
                return ResourceManager.GetString("AccesDeniedMessage", resourceCulture);
            }
        }

        public static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }

        public static string AdminSection {
            get {
                return ResourceManager.GetString("AdminSection", resourceCulture);
            }
        }

        public static string AuthenticationFailed {
            get {
                return ResourceManager.GetString("AuthenticationFailed", resourceCulture);
            }
        }

        public static string ChangeLDAPRole {
            get {
                return ResourceManager.GetString("ChangeLDAPRole", resourceCulture);
            }
        }

        public static string ChangeSystemUserData {
            get {
                return ResourceManager.GetString("ChangeSystemUserData", resourceCulture);
            }
        }

        public static string ClearAll {
            get {
                return ResourceManager.GetString("ClearAll", resourceCulture);
            }
        }

        public static string CreateNewLdapRole {
            get {
                return ResourceManager.GetString("CreateNewLdapRole", resourceCulture);
            }
        }

        public static string CreateNewSystemUser {
            get {
                return ResourceManager.GetString("CreateNewSystemUser", resourceCulture);
            }
        }

        public static string DateBegin {
            get {
                return ResourceManager.GetString("DateBegin", resourceCulture);
            }
        }

        public static string DateEnd {
            get {
                return ResourceManager.GetString("DateEnd", resourceCulture);
            }
        }

        public static string DeleteEmployeePersonalCard {
            get {
                return ResourceManager.GetString("DeleteEmployeePersonalCard", resourceCulture);
            }
        }

        public static string DeleteLdapRole {
            get {
                return ResourceManager.GetString("DeleteLdapRole", resourceCulture);
            }
        }

        public static string EventDate {
            get {
                return ResourceManager.GetString("EventDate", resourceCulture);
            }
        }

        public static string EventTime {
            get {
                return ResourceManager.GetString("EventTime", resourceCulture);
            }
        }

        public static string EventType {
            get {
                return ResourceManager.GetString("EventType", resourceCulture);
            }
        }

        public static string IpAddress {
            get {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }

        public static string LoginToSystemManagement {
            get {
                return ResourceManager.GetString("LoginToSystemManagement", resourceCulture);
            }
        }

        public static string LogoutOfTheSystemManagement {
            get {
                return ResourceManager.GetString("LogoutOfTheSystemManagement", resourceCulture);
            }
        }

        public static string MultipleInvalidInputPassword {
            get {
                return ResourceManager.GetString("MultipleInvalidInputPassword", resourceCulture);
            }
        }

        public static string Nodes {
            get {
                return ResourceManager.GetString("Nodes", resourceCulture);
            }
        }

        public static string NotFoundSecurityEvent {
            get {
                return ResourceManager.GetString("NotFoundSecurityEvent", resourceCulture);
            }
        }

        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }

        public static string SecurityEventLogTitle {
            get {
                return ResourceManager.GetString("SecurityEventLogTitle", resourceCulture);
            }
        }

        public static string ServiceStart {
            get {
                return ResourceManager.GetString("ServiceStart", resourceCulture);
            }
        }

        public static string ServiceStop {
            get {
                return ResourceManager.GetString("ServiceStop", resourceCulture);
            }
        }

        public static string SystemNode {
            get {
                return ResourceManager.GetString("SystemNode", resourceCulture);
            }
        }

        public static string SystemUserDeleted {
            get {
                return ResourceManager.GetString("SystemUserDeleted", resourceCulture);
            }
        }

        public static string SystemUserLogin {
            get {
                return ResourceManager.GetString("SystemUserLogin", resourceCulture);
            }
        }

        public static string TimeBegin {
            get {
                return ResourceManager.GetString("TimeBegin", resourceCulture);
            }
        }

        public static string TimeEnd {
            get {
                return ResourceManager.GetString("TimeEnd", resourceCulture);
            }
        }

        public static string TimeInvalid {
            get {
                return ResourceManager.GetString("TimeInvalid", resourceCulture);
            }
        }
    }
}
