namespace Calvanex.Notification.Email.Scheduler.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The letters' HTML parts (Properties/Resources.resx), each in its plainest form: the tags
    /// that EmailBuilder replaces in it.
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("Calvanex.Notification.Email.Scheduler.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string Layout {
            get {
                return ResourceManager.GetString("Layout", Culture);
            }
        }

        internal static string Header {
            get {
                return ResourceManager.GetString("Header", Culture);
            }
        }

        internal static string Content {
            get {
                return ResourceManager.GetString("Content", Culture);
            }
        }

        internal static string Footer {
            get {
                return ResourceManager.GetString("Footer", Culture);
            }
        }

        internal static string Legend {
            get {
                return ResourceManager.GetString("Legend", Culture);
            }
        }

        internal static string ContentSubHeader {
            get {
                return ResourceManager.GetString("ContentSubHeader", Culture);
            }
        }

        internal static string Block {
            get {
                return ResourceManager.GetString("Block", Culture);
            }
        }

        internal static string BlockFullName {
            get {
                return ResourceManager.GetString("BlockFullName", Culture);
            }
        }

        internal static string Exam {
            get {
                return ResourceManager.GetString("Exam", Culture);
            }
        }

        internal static string ExamCause {
            get {
                return ResourceManager.GetString("ExamCause", Culture);
            }
        }

        internal static string ExamHr {
            get {
                return ResourceManager.GetString("ExamHr", Culture);
            }
        }

        internal static string ExamPoint {
            get {
                return ResourceManager.GetString("ExamPoint", Culture);
            }
        }

        internal static string Epilogue {
            get {
                return ResourceManager.GetString("Epilogue", Culture);
            }
        }
    }
}
