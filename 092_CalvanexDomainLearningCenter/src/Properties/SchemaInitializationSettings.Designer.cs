namespace Calvanex.Domain.LearningCenter.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.4.0.0")]
    internal sealed partial class SchemaInitializationSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static SchemaInitializationSettings defaultInstance = ((SchemaInitializationSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SchemaInitializationSettings())));
        
        public static SchemaInitializationSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PreCreateDefaultProfessionProfiles {
            get {
                return ((bool)(this["PreCreateDefaultProfessionProfiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PreCreateDefaultExamAreaProfiles {
            get {
                return ((bool)(this["PreCreateDefaultExamAreaProfiles"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TurnAllCoursesInDefaultProfile {
            get {
                return ((bool)(this["TurnAllCoursesInDefaultProfile"]));
            }
            set {
                this["TurnAllCoursesInDefaultProfile"] = value;
            }
        }
    }
}
