// Settings of the platform (JALNOTIX.Core.Properties.Settings): written for this build, as the
// settings designer writes them, with the members that the code reads. Values come from the
// application's config file (section applicationSettings/JALNOTIX.Core.Properties.Settings);
// the defaults below are used where the config file does not name a setting.
namespace JALNOTIX.Core.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Host=127.0.0.1;Port=5555;Username=postgres;Password=postgres;Database=Calvanex")]
        public string PostgreSqlConnectionString {
            get {
                return ((string)(this["PostgreSqlConnectionString"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("INFO")]
        public string JALNOTIXCoreLoggingLogDefaultLevel {
            get {
                return ((string)(this["JALNOTIXCoreLoggingLogDefaultLevel"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsClientIpInclusionIntoLogAllowed {
            get {
                return ((bool)(this["IsClientIpInclusionIntoLogAllowed"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsDeleteAndUpdateLoggingAllowed {
            get {
                return ((bool)(this["IsDeleteAndUpdateLoggingAllowed"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsTimeMonitoringAllowed {
            get {
                return ((bool)(this["IsTimeMonitoringAllowed"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowMissingTransactionLogging {
            get {
                return ((bool)(this["AllowMissingTransactionLogging"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int CheckThatPostgresIsStartedRetry {
            get {
                return ((int)(this["CheckThatPostgresIsStartedRetry"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmployeeAdditionalPropertiesNames {
            get {
                return ((string)(this["EmployeeAdditionalPropertiesNames"]));
            }
        }


        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string JALNOTIXCorePlatformDefaultServerHost {
            get {
                return ((string)(this["JALNOTIXCorePlatformDefaultServerHost"]));
            }
        }


        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GlobalNodeUrl {
            get {
                return ((string)(this["GlobalNodeUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SenderEmail {
            get {
                return ((string)(this["SenderEmail"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("dd.MM.yyyy")]
        public string NotificationsDateFormat {
            get {
                return ((string)(this["NotificationsDateFormat"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OlimpoksAppStoreNode {
            get {
                return ((string)(this["OlimpoksAppStoreNode"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OlimpoksGooglePlayNode {
            get {
                return ((string)(this["OlimpoksGooglePlayNode"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowEmailNotifications {
            get {
                return ((bool)(this["AllowEmailNotifications"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowLogNotifications {
            get {
                return ((bool)(this["AllowLogNotifications"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableUserTracking {
            get {
                return ((bool)(this["EnableUserTracking"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TreeCodes {
            get {
                return ((string)(this["TreeCodes"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExamRequiredCoursesCodes {
            get {
                return ((string)(this["ExamRequiredCoursesCodes"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShuffleTicketTopic {
            get {
                return ((bool)(this["ShuffleTicketTopic"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowProctoring {
            get {
                return ((bool)(this["AllowProctoring"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisableOneAttemptPerExamCheck {
            get {
                return ((bool)(this["DisableOneAttemptPerExamCheck"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ResetPrepareResultOnMaterialUpdate {
            get {
                return ((bool)(this["ResetPrepareResultOnMaterialUpdate"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int ArchiveResultTakeCount {
            get {
                return ((int)(this["ArchiveResultTakeCount"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("protocol")]
        public string ProtocolPrintTempFileName {
            get {
                return ((string)(this["ProtocolPrintTempFileName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("protocols")]
        public string ProtocolPrintTempFolderName {
            get {
                return ((string)(this["ProtocolPrintTempFolderName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RosMinTrudUrl {
            get {
                return ((string)(this["RosMinTrudUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PullRosMinTrudUrl {
            get {
                return ((string)(this["PullRosMinTrudUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int SendRosMinTrudTimeoutInMilliseconds {
            get {
                return ((int)(this["SendRosMinTrudTimeoutInMilliseconds"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int PullRosMinTrudTimeoutInMilliseconds {
            get {
                return ((int)(this["PullRosMinTrudTimeoutInMilliseconds"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public int DefaultExamAreaProfilesPeriodicity {
            get {
                return ((int)(this["DefaultExamAreaProfilesPeriodicity"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public int DefaultProfessionProfilesPeriodicity {
            get {
                return ((int)(this["DefaultProfessionProfilesPeriodicity"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsQrCodeScanTestMode {
            get {
                return ((bool)(this["IsQrCodeScanTestMode"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseExternalDb {
            get {
                return ((bool)(this["UseExternalDb"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableLDAPImportAll {
            get {
                return ((bool)(this["EnableLDAPImportAll"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int LdapUsersVirtualSearchBatch {
            get {
                return ((int)(this["LdapUsersVirtualSearchBatch"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int AllLdapUsersVirtualSearchBatch {
            get {
                return ((int)(this["AllLdapUsersVirtualSearchBatch"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UploadStudyFlowButtonAvailable {
            get {
                return ((bool)(this["UploadStudyFlowButtonAvailable"]));
            }
        }
    }
}
