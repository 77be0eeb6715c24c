namespace Calvanex.Notification.Email.Scheduler.Properties {
    using System.Configuration;
    using System.Diagnostics;

    /// <summary>
    /// The scheduler module's settings (section applicationSettings/Calvanex.Notification.Email.Scheduler.Properties.Settings
    /// of the runner's config file).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase {
        private static Settings defaultInstance = (Settings)(Synchronized(new Settings()));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The briefing node's address before its port (BaseConfiguration.BriefingPort).
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("http://127.0.0.1:")]
        public string BriefingServerHost {
            get {
                return ((string)(this["BriefingServerHost"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("EmployeeNotificationSubject")]
        public string EmployeeNotificationSubject {
            get {
                return ((string)(this["EmployeeNotificationSubject"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("SupervisorNotificationSubject")]
        public string SupervisorNotificationSubject {
            get {
                return ((string)(this["SupervisorNotificationSubject"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("")]
        public string SenderEmail {
            get {
                return ((string)(this["SenderEmail"]));
            }
        }

        /// <summary>
        /// The form of Material.NextDate.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("dd.MM.yyyy")]
        public string DateFormat {
            get {
                return ((string)(this["DateFormat"]));
            }
        }

        /// <summary>
        /// Where the notifications are pushed for the e-mail worker (its ReceiverEndpoint connects here).
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("tcp://127.0.0.1:5559")]
        public string SenderEndpoint {
            get {
                return ((string)(this["SenderEndpoint"]));
            }
        }

        /// <summary>
        /// The time of day of the run.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("08:00:00")]
        public System.TimeSpan NotificationTime {
            get {
                return ((System.TimeSpan)(this["NotificationTime"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("1")]
        public int NotificationPeriodInDays {
            get {
                return ((int)(this["NotificationPeriodInDays"]));
            }
        }

        /// <summary>
        /// Tries of each request to the briefing node.
        /// </summary>
        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("3")]
        public int MaxRetry {
            get {
                return ((int)(this["MaxRetry"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("5000")]
        public int WaitBetweenRetriesInMilliseconds {
            get {
                return ((int)(this["WaitBetweenRetriesInMilliseconds"]));
            }
        }
    }
}
