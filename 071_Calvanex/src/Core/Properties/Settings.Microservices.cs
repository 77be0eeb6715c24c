/*
 * Application-scoped port settings, each read through the settings base's indexer by its property
 * name and cast to ushort. When the configuration file gives no value, the DefaultSettingValue
 * attribute beside the property supplies it.
 */
namespace Calvanex.Core.Properties {

    /// <summary>
    /// Ports of the local microservices the legacy program calls (the supervisor's defaults); they
    /// run on CalvanexCoreCalvanexDefaultManagementServiceHost.
    /// </summary>
    internal sealed partial class Settings {

        /// <summary>
        /// Application scope makes the value read-only at run time, so the property has only a
        /// getter, and a different port is set in the configuration file rather than in code.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9049")]
        public ushort CalvanexStatMicroservicePort {
            get {
                // The indexer key must be spelled exactly like the property name, or the settings
                // base cannot find the setting and throws.
                return ((ushort)(this["CalvanexStatMicroservicePort"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9045")]
        public ushort CalvanexExamMicroservicePort {
            get {
                return ((ushort)(this["CalvanexExamMicroservicePort"]));
            }
        }


        /// <summary>
        /// The ushort type bounds each port to 0..65535.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9047")]
        public ushort CalvanexAuthMicroservicePort {
            get {
                return ((ushort)(this["CalvanexAuthMicroservicePort"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9048")]
        public ushort CalvanexSubMicroservicePort {
            get {
                return ((ushort)(this["CalvanexSubMicroservicePort"]));
            }
        }
    }
}
