namespace Calvanex.Core.Properties {

    /// <summary>
    /// Ports of the local microservices the legacy program calls (the supervisor's defaults); they
    /// run on CalvanexCoreCalvanexDefaultManagementServiceHost.
    /// </summary>
    internal sealed partial class Settings {

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9049")]
        public ushort CalvanexStatMicroservicePort {
            get {
                return ((ushort)(this["CalvanexStatMicroservicePort"]));
            }
        }
    }
}
