/*
 * Runs one notification job from start to finish. It reads the base configuration from the module
 * database, fetches SMTP notification settings and then exam data over HTTP from the briefing
 * server. It then builds emails with the email notifications scheduler and hands them to the
 * notification service. Each stage that fails or yields nothing ends the job early. Send failures
 * are caught and logged with a dump of settings and notifications rather than rethrown.
 */
using log4net;
using Calvanex.Configuration;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.Text;
using System;
using System.Linq;
using Rendarel.Notifications.Email.Contracts;
using Config = Calvanex.Configuration.Config;

namespace Calvanex.Notification.Email.Scheduler.Implementations
{
    /// <summary>
    ///     Defines <see cref="NotifyScheduler" />.
    /// </summary>
    internal class NotifyScheduler : INotifyScheduler
    {
        /// <summary>
        /// Paths appended to the host and port to form the two request URLs.
        /// </summary>
        private const string _notificationSettingsEndpoint = "/Admin/ExamsNotifications/Settings";
        private const string _examNotificationsUrl = "/Admin/ExamsNotifications";

        private readonly IDeserializer _deserializer;
        private readonly IEmailNotificationsScheduler _emailNotificationsScheduler;
        private readonly IHttpClient _httpClient;
        private readonly ILog _logger;
        private readonly INotificationService _notificationService;

        private readonly IModule _targetModule;

        /// <summary>
        ///     Initializes a new instance of the <see cref="NotifyScheduler" />.
        /// </summary>
        /// <param name="logger">Logger.</param>
        /// <param name="httpClient">HTTP client.</param>
        /// <param name="deserializer">Deserializer.</param>
        /// <param name="notificationService">Notification service.</param>
        /// <param name="emailNotificationsScheduler">Notification scheduler.</param>
        public NotifyScheduler(
            ILog logger,
            IHttpClient httpClient,
            IDeserializer deserializer,
            INotificationService notificationService,
            IEmailNotificationsScheduler emailNotificationsScheduler)
        {
            _logger = logger;
            _httpClient = httpClient;
            _deserializer = deserializer;
            _notificationService = notificationService;
            _emailNotificationsScheduler = emailNotificationsScheduler;
            // Loaded once per instance. Notify casts its Database to ISessionManagerProvider to
            // read the configuration.
            _targetModule = PModule.Load("Calvanex", ModuleLoadFlags.LoadDatabase, ModuleDatabaseProvider.PostgreSql);
        }

        /// <summary>
        ///     Starts email notification job.
        /// </summary>
        public void Notify()
        {
            _logger.Info("Job [NotifyJob] has been started.");

            // Load configuration.
            var baseConfig = Config.GetWithoutCache<BaseConfiguration>(
                ((ISessionManagerProvider)_targetModule.Database).GetSessionManager());

            // Make request to briefing to pick up settings and finally got email notification settings.
            var response = _httpClient.Get(Properties.Settings.Default.BriefingServerHost +
                                           baseConfig.BriefingPort +
                                           _notificationSettingsEndpoint);

            _logger.Info("Settings has been received.");

            EmailNotificationSmtpSettings settings;
            // Get returns null after exhausted retries. TryDeserialize reports false for that and
            // for malformed JSON, so both cases end the job here with an error log.
            if (!_deserializer.TryDeserialize(response, out settings))
            {
                _logger.Error(string.Format("Settings [{0}] has not been successfully deserialized.", response));
                return;
            }

            // A port of 0 counts as missing, as does a blank server name.
            if (string.IsNullOrWhiteSpace(settings.ServerName) || settings.ServerPort == 0)
            {
                _logger.Error("Settings are not valid: no SMTP server name or port.");
                return;
            }

            // Nobody ends the job silently, before the exams request is made.
            if (settings.NotifyOption == NotifyOption.Nobody)
            {
                return;
            }

            // Make request to get next exam dates.
            var examsEndpoint = Properties.Settings.Default.BriefingServerHost +
                                baseConfig.BriefingPort +
                                _examNotificationsUrl;
            // The exams URL is built the same way: host setting, then port, then path, joined with
            // no separator. The host setting must therefore end where the port begins.
            var examsResponse = _httpClient.Get(examsEndpoint);

            _logger.Info(string.Format("Messages has been received [{0}].", examsResponse));

            ProfileExamsBatch profileExams;
            // Unlike the settings step, a failed exams deserialization returns without logging.
            if (!_deserializer.TryDeserialize(examsResponse, out profileExams))
            {
                return;
            }

            // Settings are passed through so the scheduler can read the notify option and hand
            // them to its overdue check.
            var notifications = _emailNotificationsScheduler.Schedule(settings, profileExams);
            if (notifications.Count == 0)
            {
                // No messages means nothing to send, so the service is not called.
                return;
            }

            _logger.Info(string.Format(
                "Notifications [{0}] are about to be sent to workers.",
                notifications.Count));

            try
            {
                // All messages go out in one call together with the SMTP settings. Any exception
                // is caught below.
                _notificationService.Send(
                    settings,
                    notifications.ToArray());
            }
            catch (Exception ex)
            {
                // The dump names a chosen subset of settings fields rather than the whole object,
                // and is logged alongside the full notifications list.
                var dump = new
                {
                    settings.Transport,
                    settings.ServerName,
                    settings.ServerPort,
                    settings.Login,
                    settings.UseSsl,
                    settings.SenderEmail,

                    settings.Upcoming,
                    settings.Overdue,

                    settings.EmployeeEmailNotificationExamsList,
                    settings.EmployeeEmailNotificationPassProfileExam,
                    settings.EmployeeEmailNotificationSalutation,
                    settings.SupervisorsEmailNotificationSalutation
                };
                _logger.Error(string.Format(
                    "ERROR SENDING NOTIFICATIONS: [{0}]. Settings: [{1}]. Notifications: [{2}].",
                    ex,
                    TypeSerializer.Dump(
                        dump),
                    TypeSerializer.Dump(notifications)));
            }
        }
    }
}
