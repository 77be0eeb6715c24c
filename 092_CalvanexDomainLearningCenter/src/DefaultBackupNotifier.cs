/*
 * Sends backup outcome emails for the node the current module runs on. Each public method stamps
 * the event with that node's URL, fetches the SMTP settings, lets the matching typed factory turn
 * settings and event into notifications, and hands those notifications to the notification service
 * together with the same settings.
 */
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Events;
using JALNOTIX.Core;

namespace Calvanex.Domain.LearningCenter
{
    public class DefaultBackupNotifier :
        IBackupNotifier
    {
        private readonly IEmailNotificationSmtpSettingsProvider _emailNotificationSmtpSettingsProvider;
        private readonly INotificationService _notificationService;
        private readonly IEmailNotificationsFactory<FailedBackupNotificationEvent> _failedEmailNotificationsFactory;
        private readonly IEmailNotificationsFactory<SuccessBackupNotificationEvent> _successEmailNotificationsFactory;
        private readonly INodesRepository _nodesRepository;

        public DefaultBackupNotifier(IEmailNotificationSmtpSettingsProvider emailNotificationSmtpSettingsProvider,
            INotificationService notificationService,
            IEmailNotificationsFactory<FailedBackupNotificationEvent> failedEmailNotificationsFactory,
            IEmailNotificationsFactory<SuccessBackupNotificationEvent> successEmailNotificationsFactory,
            INodesRepository nodesRepository)
        {
            _emailNotificationSmtpSettingsProvider = emailNotificationSmtpSettingsProvider;
            _notificationService = notificationService;
            _failedEmailNotificationsFactory = failedEmailNotificationsFactory;
            _successEmailNotificationsFactory = successEmailNotificationsFactory;
            _nodesRepository = nodesRepository;
        }

        /// <summary>
        /// The event object passed in is changed before the factory sees it, so NodeUrl must be set
        /// first for it to reach the built notifications. The URL comes from GetUrl(false) on the
        /// node record and, unlike the NodeUrl inside the SMTP settings, is not rewritten to a host
        /// address.
        /// </summary>
        public void SendNotificationOfFailedBackup(FailedBackupNotificationEvent failedBackupNotificationEvent)
        {
            var nodeId = PContext.ExecutingModule.Context.NodeData.Id;
            failedBackupNotificationEvent.NodeUrl = _nodesRepository.GetById(nodeId).GetUrl(false);
            
            // One settings object is passed to both the factory and Send, so building and sending
            // work from the same snapshot within a call.
            var emailNotificationSmtpSettings = _emailNotificationSmtpSettingsProvider.Get();
            var makeFailedEmailNotificationsResult = _failedEmailNotificationsFactory.Make(emailNotificationSmtpSettings, failedBackupNotificationEvent);
            _notificationService.Send(emailNotificationSmtpSettings, makeFailedEmailNotificationsResult.Notifications);
        }

        /// <summary>
        /// Mirrors the failed-backup path step for step, using the success factory instead of the
        /// failure one.
        /// </summary>
        public void SendNotificationOfSuccessBackup(SuccessBackupNotificationEvent successBackupNotificationEvent)
        {
            var nodeId = PContext.ExecutingModule.Context.NodeData.Id;
            successBackupNotificationEvent.NodeUrl = _nodesRepository.GetById(nodeId).GetUrl(false);
            
            var emailNotificationSmtpSettings = _emailNotificationSmtpSettingsProvider.Get();
            var makeSuccessEmailNotificationsResult = _successEmailNotificationsFactory.Make(emailNotificationSmtpSettings, successBackupNotificationEvent);
            _notificationService.Send(emailNotificationSmtpSettings, makeSuccessEmailNotificationsResult.Notifications);
        }
    }
}
