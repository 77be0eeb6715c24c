namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   TicketDistributionType.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TicketDistributionType {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal TicketDistributionType() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.TicketDistributionType", typeof(TicketDistributionType).Assembly);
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

        public static string Course {
            get {
                return ResourceManager.GetString("Course", resourceCulture);
            }
        }

        public static string Courses {
            get {
                return ResourceManager.GetString("Courses", resourceCulture);
            }
        }

        public static string PercentageRatio {
            get {
                return ResourceManager.GetString("PercentageRatio", resourceCulture);
            }
        }

        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }

        public static string Tag {
            get {
                return ResourceManager.GetString("Tag", resourceCulture);
            }
        }

        public static string TicketsCountRatio {
            get {
                return ResourceManager.GetString("TicketsCountRatio", resourceCulture);
            }
        }
    }
}
