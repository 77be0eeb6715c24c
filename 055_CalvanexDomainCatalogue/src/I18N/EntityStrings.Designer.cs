namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   EntityStrings.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EntityStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal EntityStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.EntityStrings", typeof(EntityStrings).Assembly);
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

        public static string FormatTicket {
            get {
                return ResourceManager.GetString("FormatTicket", resourceCulture);
            }
        }

        public static string NormativeExcerptAlreadyExists {
            get {
                return ResourceManager.GetString("NormativeExcerptAlreadyExists", resourceCulture);
            }
        }

        public static string NormativeQuestionsNotInExcerpt {
            get {
                return ResourceManager.GetString("NormativeQuestionsNotInExcerpt", resourceCulture);
            }
        }

        public static string NormativeExcerptDefaultFormat {
            get {
                return ResourceManager.GetString("NormativeExcerptDefaultFormat", resourceCulture);
            }
        }

        public static string NormativeExcerptTopicAlreadyExists {
            get {
                return ResourceManager.GetString("NormativeExcerptTopicAlreadyExists", resourceCulture);
            }
        }

        public static string NormativeExcerptTopicDefaultFormat {
            get {
                return ResourceManager.GetString("NormativeExcerptTopicDefaultFormat", resourceCulture);
            }
        }

    }
}
