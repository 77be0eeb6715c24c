namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   NotificationTransport.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NotificationTransport {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal NotificationTransport() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.NotificationTransport", typeof(NotificationTransport).Assembly);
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

        public static string Exchange2007_SP1 {
            get {
                return ResourceManager.GetString("Exchange2007_SP1", resourceCulture);
            }
        }

        public static string Exchange2010 {
            get {
                return ResourceManager.GetString("Exchange2010", resourceCulture);
            }
        }

        public static string Exchange2010_SP1 {
            get {
                return ResourceManager.GetString("Exchange2010_SP1", resourceCulture);
            }
        }

        public static string Exchange2010_SP2 {
            get {
                return ResourceManager.GetString("Exchange2010_SP2", resourceCulture);
            }
        }

        public static string Exchange2013 {
            get {
                return ResourceManager.GetString("Exchange2013", resourceCulture);
            }
        }

        public static string Exchange2013_SP1 {
            get {
                return ResourceManager.GetString("Exchange2013_SP1", resourceCulture);
            }
        }
    }
}
