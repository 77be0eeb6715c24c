namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   SystemEventLog.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SystemEventLog {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SystemEventLog() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.SystemEventLog", typeof(SystemEventLog).Assembly);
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

        public static string ArchiveChange {
            get {
                return ResourceManager.GetString("ArchiveChange", resourceCulture);
            }
        }

        public static string CreateCourse {
            get {
                return ResourceManager.GetString("CreateCourse", resourceCulture);
            }
        }

        public static string CreateEmployee {
            get {
                return ResourceManager.GetString("CreateEmployee", resourceCulture);
            }
        }

        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }

        public static string DeleteCourse {
            get {
                return ResourceManager.GetString("DeleteCourse", resourceCulture);
            }
        }

        public static string DeleteEmployee {
            get {
                return ResourceManager.GetString("DeleteEmployee", resourceCulture);
            }
        }

        public static string DownloadCourses {
            get {
                return ResourceManager.GetString("DownloadCourses", resourceCulture);
            }
        }

        public static string EventName {
            get {
                return ResourceManager.GetString("EventName", resourceCulture);
            }
        }

        public static string EventType {
            get {
                return ResourceManager.GetString("EventType", resourceCulture);
            }
        }

        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }

        public static string IpAddress {
            get {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }

        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }

        public static string MassDeleteCourses {
            get {
                return ResourceManager.GetString("MassDeleteCourses", resourceCulture);
            }
        }

        public static string MassDeleteEmployee {
            get {
                return ResourceManager.GetString("MassDeleteEmployee", resourceCulture);
            }
        }

        public static string MassDeleteEmployees {
            get {
                return ResourceManager.GetString("MassDeleteEmployees", resourceCulture);
            }
        }

        public static string ProtocolChange {
            get {
                return ResourceManager.GetString("ProtocolChange", resourceCulture);
            }
        }

        public static string SystemEventLogTitle {
            get {
                return ResourceManager.GetString("SystemEventLogTitle", resourceCulture);
            }
        }

        public static string SystemInstall {
            get {
                return ResourceManager.GetString("SystemInstall", resourceCulture);
            }
        }

        public static string SystemNode {
            get {
                return ResourceManager.GetString("SystemNode", resourceCulture);
            }
        }

        public static string SystemUpdate {
            get {
                return ResourceManager.GetString("SystemUpdate", resourceCulture);
            }
        }

        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
    }
}
