/*
 * Exposes six directory attribute names as read-only application-scoped settings. Each falls back
 * to its DefaultSettingValue when the configuration file does not override it. All callers share
 * one instance through Default.
 */
namespace Calvanex.Ldap {

    /// <summary>
    /// The directory attribute names LdapAttributes reads (application settings; the defaults are
    /// the standard LDAP/Active Directory attribute names).
    /// </summary>
    public sealed partial class LdapSettings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Built once when the type initializes; Synchronized wraps it so that concurrent reads go
        /// through locked access.
        /// </summary>
        private static LdapSettings defaultInstance = ((LdapSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new LdapSettings())));

        /// <summary>
        /// Read settings through Default instead of constructing LdapSettings, so that every caller
        /// sees the one wrapped instance.
        /// </summary>
        public static LdapSettings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Application-scoped settings have no setter here; their values change only in the
        /// configuration file, not at run time.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("member")]
        public string LdapAttributesMemberAttrName {
            get {
                // The indexer key must match the property name exactly; the value comes back as
                // object and is cast to string.
                return ((string)(this["LdapAttributesMemberAttrName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("memberOf")]
        public string LdapAttributesMemberOfAttrName {
            get {
                return ((string)(this["LdapAttributesMemberOfAttrName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("objectClass")]
        public string LdapAttributesObjectClassAttrName {
            get {
                return ((string)(this["LdapAttributesObjectClassAttrName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("distinguishedName")]
        public string LdapAttributesDNAttrName {
            get {
                return ((string)(this["LdapAttributesDNAttrName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("primaryGroupID")]
        public string LdapAttributesPrimaryGroupIDAttrName {
            get {
                return ((string)(this["LdapAttributesPrimaryGroupIDAttrName"]));
            }
        }

        /// <summary>
        /// Like the other five, this property follows the same pattern, so a new attribute name
        /// needs its own property, attributes and matching indexer key.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("objectSid")]
        public string LdapAttributesObjectSidAttrName {
            get {
                return ((string)(this["LdapAttributesObjectSidAttrName"]));
            }
        }
    }
}
