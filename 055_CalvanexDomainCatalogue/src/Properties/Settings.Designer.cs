namespace Calvanex.Domain.Catalogue.Properties {
    // The settings of the catalogue domain (missing from the checkout): the LDAP attribute names that
    // LdapAuthScheme takes as defaults for a new scheme, per directory kind (AD, FreeIPA).

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("objectGUID")]
        public string LdapAuthObjectGuid {
            get {
                return ((string)(this["LdapAuthObjectGuid"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("userAccountControl")]
        public string LdapAuthIsLockedField {
            get {
                return ((string)(this["LdapAuthIsLockedField"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sAMAccountName")]
        public string LdapAuthLoginField {
            get {
                return ((string)(this["LdapAuthLoginField"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("displayName")]
        public string LdapAuthFullNameField {
            get {
                return ((string)(this["LdapAuthFullNameField"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ipaUniqueID")]
        public string FreeIPALdapAuthObjectGuid {
            get {
                return ((string)(this["FreeIPALdapAuthObjectGuid"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("nsAccountLock")]
        public string FreeIPALdapAuthIsLockedField {
            get {
                return ((string)(this["FreeIPALdapAuthIsLockedField"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("uid")]
        public string FreeIPALdapAuthLoginField {
            get {
                return ((string)(this["FreeIPALdapAuthLoginField"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("cn")]
        public string FreeIPALdapAuthFullNameField {
            get {
                return ((string)(this["FreeIPALdapAuthFullNameField"]));
            }
        }
    }
}
