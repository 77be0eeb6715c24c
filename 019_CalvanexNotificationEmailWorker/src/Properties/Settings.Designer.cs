namespace Calvanex.Notification.Email.Worker.Properties {
    using System.CodeDom.Compiler;

    #region Using Directives

    using System.Configuration;
    using System.Diagnostics;

    #endregion Using Directives

    /// <summary>
    /// Provides strongly-typed properties to access values persisted in the project's settings.
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : ApplicationSettingsBase {
        private static Settings defaultInstance = (Settings)(Synchronized(new Settings()));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("tcp://localhost:5559")]
        public string ReceiverEndpoint {
            get {
                return ((string)(this["ReceiverEndpoint"]));
            }
        }
    }
}
