namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   CatalogueItemUpdateStates.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CatalogueItemUpdateStates {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal CatalogueItemUpdateStates() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.CatalogueItemUpdateStates", typeof(CatalogueItemUpdateStates).Assembly);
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

        public static string ErrorFailedToCopyUpdate {
            get {
                return ResourceManager.GetString("ErrorFailedToCopyUpdate", resourceCulture);
            }
        }

        public static string ErrorFailedToLoad {
            get {
                return ResourceManager.GetString("ErrorFailedToLoad", resourceCulture);
            }
        }

        public static string SkippedAlreadyExists {
            get {
                return ResourceManager.GetString("SkippedAlreadyExists", resourceCulture);
            }
        }

        public static string SkippedInvalidActivationNumber {
            get {
                return ResourceManager.GetString("SkippedInvalidActivationNumber", resourceCulture);
            }
        }

        public static string SkippedInvalidDateIssued {
            get {
                return ResourceManager.GetString("SkippedInvalidDateIssued", resourceCulture);
            }
        }

        public static string SkippedNotCommercial {
            get {
                return ResourceManager.GetString("SkippedNotCommercial", resourceCulture);
            }
        }

        public static string SkippedNotInCatalogue {
            get {
                return ResourceManager.GetString("SkippedNotInCatalogue", resourceCulture);
            }
        }

        public static string SuccessCourse {
            get {
                return ResourceManager.GetString("SuccessCourse", resourceCulture);
            }
        }

        public static string SuccessNormative {
            get {
                return ResourceManager.GetString("SuccessNormative", resourceCulture);
            }
        }

    }
}
