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
        
        public static string AddAuthScheme {
            get {
                return ResourceManager.GetString("AddAuthScheme", resourceCulture);
            }
        }
        
        public static string AddNewFilter {
            get {
                return ResourceManager.GetString("AddNewFilter", resourceCulture);
            }
        }
        
        public static string AuthScheme {
            get {
                return ResourceManager.GetString("AuthScheme", resourceCulture);
            }
        }
        
        public static string AuthSchemeTitle {
            get {
                return ResourceManager.GetString("AuthSchemeTitle", resourceCulture);
            }
        }
        
        public static string BaseDNPlaceholder {
            get {
                return ResourceManager.GetString("BaseDNPlaceholder", resourceCulture);
            }
        }
        
        public static string BaseSettings {
            get {
                return ResourceManager.GetString("BaseSettings", resourceCulture);
            }
        }
        
        public static string ChooseAuthScheme {
            get {
                return ResourceManager.GetString("ChooseAuthScheme", resourceCulture);
            }
        }
        
        public static string DeleteLdapFilter {
            get {
                return ResourceManager.GetString("DeleteLdapFilter", resourceCulture);
            }
        }
        
        public static string DoNotSyncWithLDAP {
            get {
                return ResourceManager.GetString("DoNotSyncWithLDAP", resourceCulture);
            }
        }
        
        public static string EditAuthScheme {
            get {
                return ResourceManager.GetString("EditAuthScheme", resourceCulture);
            }
        }
        
        public static string FieldsCorrespondence {
            get {
                return ResourceManager.GetString("FieldsCorrespondence", resourceCulture);
            }
        }
        
        public static string FilterIsNotValid {
            get {
                return ResourceManager.GetString("FilterIsNotValid", resourceCulture);
            }
        }
        
        public static string FilterNamePlaceholder {
            get {
                return ResourceManager.GetString("FilterNamePlaceholder", resourceCulture);
            }
        }
        
        public static string FilterSettings {
            get {
                return ResourceManager.GetString("FilterSettings", resourceCulture);
            }
        }
        
        public static string GroupDNPlaceholder {
            get {
                return ResourceManager.GetString("GroupDNPlaceholder", resourceCulture);
            }
        }
        
        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }
        
        public static string LdapSchemeNotSelectedError {
            get {
                return ResourceManager.GetString("LdapSchemeNotSelectedError", resourceCulture);
            }
        }
        
        public static string LoginPlaceholder {
            get {
                return ResourceManager.GetString("LoginPlaceholder", resourceCulture);
            }
        }
        
        public static string SchemaField {
            get {
                return ResourceManager.GetString("SchemaField", resourceCulture);
            }
        }
        
        public static string ServiceSettings {
            get {
                return ResourceManager.GetString("ServiceSettings", resourceCulture);
            }
        }
        
        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
    }
}
