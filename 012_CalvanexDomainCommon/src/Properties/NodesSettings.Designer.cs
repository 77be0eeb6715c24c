namespace Calvanex.Domain.Common.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.4.0.0")]
    public sealed class NodesSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static NodesSettings defaultInstance = ((NodesSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new NodesSettings())));
        
        public static NodesSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00000000-0000-0000-0000-000000000000")]
        public global::System.Guid DefaultNodeId {
            get {
                return ((global::System.Guid)(this["DefaultNodeId"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("(default)")]
        public string DefaultNodeName {
            get {
                return ((string)(this["DefaultNodeName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9001")]
        public int DefaultPort {
            get {
                return ((int)(this["DefaultPort"]));
            }
        }
    }
}
