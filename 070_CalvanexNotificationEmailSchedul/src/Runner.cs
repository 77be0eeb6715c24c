using System;
using System.Collections.Generic;
using System.Threading;
using Calvanex.Notification.Email.Scheduler.Implementations;
using Calvanex.Notification.Email.Scheduler.Properties;
using Calvanex.Notification.Email.Scheduler.TimeScheduler;
using log4net;
using NetMQ.Sockets;
using JALNOTIX.Core;
using Rendarel.Notifications.Email.NetMq;

namespace Calvanex.Notification.Email.Scheduler
{
    /// <summary>
    /// The module's runner (`runner Calvanex.Notification.Email.Scheduler`, started by the node's
    /// DefaultNotificationProcessesManager): every NotificationPeriodInDays at NotificationTime it
    /// reads the briefing node's notification settings and exams and pushes the letters to the
    /// e-mail worker (NetMQ, SenderEndpoint), which sends them over SMTP. The run never returns.
    /// </summary>
    public class Runner : IModuleRunner
    {
        private static readonly ILog _logger = JALNOTIX.Core.Logging.Log.CreateLogger("calvanex-notification-email-scheduler");

        public void Run(IModule module, IDictionary<string, string> moduleParams)
        {
            _logger.Info("calvanex-notification-email-scheduler has been started.");

            using (var pushSocket = new PushSocket())
            {
                pushSocket.Bind(Settings.Default.SenderEndpoint);

                var notifyScheduler = new NotifyScheduler(
                    _logger,
                    new HttpClient(_logger, Settings.Default.MaxRetry, Settings.Default.WaitBetweenRetriesInMilliseconds),
                    new Deserializer(),
                    new NotificationServiceBasedOnNetMq(pushSocket),
                    new DefaultEmailNotificationsScheduler());

                var timeScheduler = new DefaultTimeScheduler();
                timeScheduler.Run(() =>
                {
                    try
                    {
                        notifyScheduler.Notify();
                    }
                    catch (Exception exception)
                    {
                        _logger.Error(exception);
                    }
                }, DateTime.Today.Add(Settings.Default.NotificationTime), Settings.Default.NotificationPeriodInDays);

                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
