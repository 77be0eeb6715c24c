namespace Calvanex.Domain.Catalogue.I18N {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   PredefinedBranches.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PredefinedBranches {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PredefinedBranches() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.PredefinedBranches", typeof(PredefinedBranches).Assembly);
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

        public static string PersonalBranch {
            get {
                return ResourceManager.GetString("PersonalBranch", resourceCulture);
            }
        }

        public static string PersonalGeneratedSubBranch {
            get {
                return ResourceManager.GetString("PersonalGeneratedSubBranch", resourceCulture);
            }
        }

        public static string PersonalNormativeBranch {
            get {
                return ResourceManager.GetString("PersonalNormativeBranch", resourceCulture);
            }
        }

        public static string PersonalNormativeDefaultSubBranch {
            get {
                return ResourceManager.GetString("PersonalNormativeDefaultSubBranch", resourceCulture);
            }
        }

        public static string PersonalUploadedSubBranch {
            get {
                return ResourceManager.GetString("PersonalUploadedSubBranch", resourceCulture);
            }
        }
    }
}
