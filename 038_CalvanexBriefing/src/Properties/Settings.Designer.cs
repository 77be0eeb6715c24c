namespace Calvanex.Briefing.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableCalvanexOKSIntegration {
            get {
                return ((bool)(this["EnableCalvanexOKSIntegration"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:9001/api/")]
        public string CalvanexOKSIntegrationApiBaseUri {
            get {
                return ((string)(this["CalvanexOKSIntegrationApiBaseUri"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:9001/")]
        public string CalvanexOKSWebSiteBaseUri {
            get {
                return ((string)(this["CalvanexOKSWebSiteBaseUri"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:00")]
        public global::System.TimeSpan CalvanexOKSExamAvailableBeforeStartDateWithinPeriod {
            get {
                return ((global::System.TimeSpan)(this["CalvanexOKSExamAvailableBeforeStartDateWithinPeriod"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("dd.MM.yy")]
        public string InternshipLogCellDateFormat {
            get {
                return ((string)(this["InternshipLogCellDateFormat"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Проверки знаний работников, прошедших инструктаж")]
        public string CalvanexOKSIntegrationDefaultLearningGroupName {
            get {
                return ((string)(this["CalvanexOKSIntegrationDefaultLearningGroupName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ProfessionNameIsLocked {
            get {
                return ((bool)(this["ProfessionNameIsLocked"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(";")]
        public string StatisticsCSVDelimiter {
            get {
                return ((string)(this["StatisticsCSVDelimiter"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableCalvanexOKSBriefingIntegration {
            get {
                return ((bool)(this["EnableCalvanexOKSBriefingIntegration"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Вводный инструктаж")]
        public string CalvanexOKSBriefingIntegrationButtonText {
            get {
                return ((string)(this["CalvanexOKSBriefingIntegrationButtonText"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:9001/BriefingIntro")]
        public string CalvanexOKSBriefingIntegrationUri {
            get {
                return ((string)(this["CalvanexOKSBriefingIntegrationUri"]));
            }
        }
    }
}
