namespace Calvanex.I18N.Core {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   Messages.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Messages {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Messages() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Core.Messages", typeof(Messages).Assembly);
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

        public static string ActivationExpired {
            get {
                return ResourceManager.GetString("ActivationExpired", resourceCulture);
            }
        }

        public static string DisallowedByConfigSettings {
            get {
                return ResourceManager.GetString("DisallowedByConfigSettings", resourceCulture);
            }
        }

        public static string DisallowedByProfileSettings {
            get {
                return ResourceManager.GetString("DisallowedByProfileSettings", resourceCulture);
            }
        }

        public static string CookiesDisabled {
            get {
                return ResourceManager.GetString("CookiesDisabled", resourceCulture);
            }
        }

        public static string NotActivated {
            get {
                return ResourceManager.GetString("NotActivated", resourceCulture);
            }
        }

        public static string NotRegisteredHostException {
            get {
                return ResourceManager.GetString("NotRegisteredHostException", resourceCulture);
            }
        }

        public static string RequireConfirmationEmployeePersonalData {
            get {
                return ResourceManager.GetString("RequireConfirmationEmployeePersonalData", resourceCulture);
            }
        }

        public static string SystemUsersAccessDenied {
            get {
                return ResourceManager.GetString("SystemUsersAccessDenied", resourceCulture);
            }
        }

        public static string TerminalIsOccupiedException {
            get {
                return ResourceManager.GetString("TerminalIsOccupiedException", resourceCulture);
            }
        }

        public static string UnauthorizedAjax {
            get {
                return ResourceManager.GetString("UnauthorizedAjax", resourceCulture);
            }
        }

        public static string WrongPin {
            get {
                return ResourceManager.GetString("WrongPin", resourceCulture);
            }
        }

        public static string SelectFromList {
            get {
                return ResourceManager.GetString("SelectFromList", resourceCulture);
            }
        }
    }
}
