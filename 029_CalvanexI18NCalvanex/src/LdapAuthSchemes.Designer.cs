namespace Calvanex.I18N.Calvanex {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   LdapAuthSchemes.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LdapAuthSchemes {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal LdapAuthSchemes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.LdapAuthSchemes", typeof(LdapAuthSchemes).Assembly);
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

        public static string AD {
            get {
                return ResourceManager.GetString("AD", resourceCulture);
            }
        }

        public static string FreeIPA {
            get {
                return ResourceManager.GetString("FreeIPA", resourceCulture);
            }
        }

        public static string Dcs {
            get {
                return ResourceManager.GetString("Dcs", resourceCulture);
            }
        }
    }
}
