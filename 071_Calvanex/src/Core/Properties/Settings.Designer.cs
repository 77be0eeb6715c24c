namespace Calvanex.Core.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("19089")]
        public ushort CalvanexCoreCalvanexDefaultManagementServicePort {
            get {
                return ((ushort)(this["CalvanexCoreCalvanexDefaultManagementServicePort"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://{0}:{1}/CalvanexService")]
        public string CalvanexCoreCalvanexDefaultManagementServiceUriTemplate {
            get {
                return ((string)(this["CalvanexCoreCalvanexDefaultManagementServiceUriTemplate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string CalvanexCoreCalvanexDefaultManagementServiceHost {
            get {
                return ((string)(this["CalvanexCoreCalvanexDefaultManagementServiceHost"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Cluster")]
        public string CalvanexCoreCalvanexClusterDefaultManagementServicePath {
            get {
                return ((string)(this["CalvanexCoreCalvanexClusterDefaultManagementServicePath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string CalvanexCoreCalvanexClientDefaultServerHost {
            get {
                return ((string)(this["CalvanexCoreCalvanexClientDefaultServerHost"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9001")]
        public ushort CalvanexCoreCalvanexClientDefaultServerPort {
            get {
                return ((ushort)(this["CalvanexCoreCalvanexClientDefaultServerPort"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("(any)")]
        public string CalvanexConfigurationCalvanexServerHost {
            get {
                return ((string)(this["CalvanexConfigurationCalvanexServerHost"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9001")]
        public ushort CalvanexConfigurationCalvanexServerPort {
            get {
                return ((ushort)(this["CalvanexConfigurationCalvanexServerPort"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5001")]
        public ushort CalvanexConfigurationTerminalServicePort {
            get {
                return ((ushort)(this["CalvanexConfigurationTerminalServicePort"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CalvanexConfigurationGodMode {
            get {
                return ((bool)(this["CalvanexConfigurationGodMode"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://learning-cloud.example/")]
        public string CalvanexCoreCloudInformationDefaultUrl {
            get {
                return ((string)(this["CalvanexCoreCloudInformationDefaultUrl"]));
            }
        }
    }
}
