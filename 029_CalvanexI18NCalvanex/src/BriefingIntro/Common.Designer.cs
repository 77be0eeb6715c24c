namespace Calvanex.I18N.Calvanex.BriefingIntro {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   Resources/BriefingIntro/Common.resx holds each key the views read, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Common {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Common() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.BriefingIntro.Common", typeof(Common).Assembly);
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

        public static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }

        public static string Briefing {
            get {
                return ResourceManager.GetString("Briefing", resourceCulture);
            }
        }

        public static string BriefingCommonSettings {
            get {
                return ResourceManager.GetString("BriefingCommonSettings", resourceCulture);
            }
        }

        public static string BriefingDisabled {
            get {
                return ResourceManager.GetString("BriefingDisabled", resourceCulture);
            }
        }

        public static string BriefingFieldsSettings {
            get {
                return ResourceManager.GetString("BriefingFieldsSettings", resourceCulture);
            }
        }

        public static string BriefingFinish {
            get {
                return ResourceManager.GetString("BriefingFinish", resourceCulture);
            }
        }

        public static string BriefingMaterialsSettings {
            get {
                return ResourceManager.GetString("BriefingMaterialsSettings", resourceCulture);
            }
        }

        public static string ConfirmTip {
            get {
                return ResourceManager.GetString("ConfirmTip", resourceCulture);
            }
        }

        public static string ConfirmTitle {
            get {
                return ResourceManager.GetString("ConfirmTitle", resourceCulture);
            }
        }

        public static string DoBack {
            get {
                return ResourceManager.GetString("DoBack", resourceCulture);
            }
        }

        public static string DoConfirm {
            get {
                return ResourceManager.GetString("DoConfirm", resourceCulture);
            }
        }

        public static string DoFinish {
            get {
                return ResourceManager.GetString("DoFinish", resourceCulture);
            }
        }

        public static string DoPass {
            get {
                return ResourceManager.GetString("DoPass", resourceCulture);
            }
        }

        public static string DontForget {
            get {
                return ResourceManager.GetString("DontForget", resourceCulture);
            }
        }

        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }

        public static string IsLearnt {
            get {
                return ResourceManager.GetString("IsLearnt", resourceCulture);
            }
        }

        public static string NoBriefings {
            get {
                return ResourceManager.GetString("NoBriefings", resourceCulture);
            }
        }

        public static string PageTitle {
            get {
                return ResourceManager.GetString("PageTitle", resourceCulture);
            }
        }

        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        public static string SelectTitle {
            get {
                return ResourceManager.GetString("SelectTitle", resourceCulture);
            }
        }

        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
    }
}
