/*
 * Builds and sends the scheduled exam-profile reminder emails for one node. Notify checks the
 * global switch and the node's SMTP settings, queries flattened profile results with a filter
 * derived from those settings and the start event, asks the email factory to turn them into
 * notifications, records once-only notifications, sends, and optionally logs what was sent. A
 * start event with ForceSendOnlyForEmployees changes the path: the filter is narrower, once-sent
 * tracking is bypassed for both reading and writing, and the settings are switched to
 * employee-only sending.
 */
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Events;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Properties;
using ServiceStack.Text;
using System;
using System.Linq;
using System.Collections.Generic;
using Rendarel.Notifications.Email.Contracts;
using ServiceStack;

namespace Calvanex.Domain.LearningCenter
{
    public class DefaultNotificationExecutor :
        INotificationExecutor
    {
        private readonly IEmailNotificationSmtpSettingsProvider _notificationSmtpSettingsProvider;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IProfileResultsProvider _profileResultsProvider;
        private readonly IDisconnectedOnceSentNotificationsRepository _disconnectedOnceSentNotificationRepository;
        private readonly IEmailNotificationsFactory<ICollection<MonitoringFlattenedProfileResult>> _emailNotificationsFactory;
        private readonly IRepository<OnceSentNotification, int> _onceSentNotificationRepository;
        private readonly INotificationService _notificationService;
        private readonly log4net.ILog _logger;

        public DefaultNotificationExecutor(IEmailNotificationSmtpSettingsProvider notificationSmtpSettingsProvider,
            IUnitOfWorkFactory unitOfWorkFactory,
            IProfileResultsProvider profileResultsProvider,
            IDisconnectedOnceSentNotificationsRepository disconnectedOnceSentNotificationRepository,
            IEmailNotificationsFactory<ICollection<MonitoringFlattenedProfileResult>> emailNotificationsFactory,
            IRepository<OnceSentNotification, int> onceSentNotificationRepository,
            INotificationService notificationService,
            log4net.ILog logger)
        {
            _notificationSmtpSettingsProvider = notificationSmtpSettingsProvider;
            _unitOfWorkFactory = unitOfWorkFactory;
            _profileResultsProvider = profileResultsProvider;
            _disconnectedOnceSentNotificationRepository = disconnectedOnceSentNotificationRepository;
            _emailNotificationsFactory = emailNotificationsFactory;
            _onceSentNotificationRepository = onceSentNotificationRepository;
            _notificationService = notificationService;
            _logger = logger;
        }

        public void Notify(StartNotifyEvent startNotifyEvent)
        {
            if (!Settings.Default.AllowEmailNotifications)
            {
                return;
            }

            var smtpSettings = this._notificationSmtpSettingsProvider.Get();

            if (smtpSettings == null || smtpSettings.NotifyOption == NotifyOption.None)
            {
                return;
            }

            var monitoringFlattenedProfileResults = FetchMonitoringFlattenedProfileResults(smtpSettings, startNotifyEvent);

            // Applied after fetching, so it changes only how the factory builds notifications, not
            // which results were selected.
            if (startNotifyEvent.ForceSendOnlyForEmployees)
            {
                smtpSettings.SetForceSendOnlyForEmployees();
            }

            var result = this._emailNotificationsFactory.Make(smtpSettings, monitoringFlattenedProfileResults);

            // An empty notification set returns before anything is recorded, sent or logged.
            if (!result.Notifications.Any())
            {
                return;
            }

            // Recording runs in its own committed unit of work before Send is called; forced runs
            // skip it, so they never add once-sent records.
            if (!startNotifyEvent.ForceSendOnlyForEmployees)
            {
                MarkNotificationsAsSentOnce(result.OnceSentNotifications);
            }
            
            this._notificationService.Send(smtpSettings, result.Notifications);

            this.LogNotificationsIfAllowed(smtpSettings, result.Notifications);
        }

        /// <summary>
        /// Collects the results to notify about. With no Upcoming intervals configured it returns
        /// an empty array at once, in forced mode too. Otherwise each filtered result goes straight
        /// into the output unless IsOnceSentNotification holds for the current time; those are held
        /// back, and only the entries the once-sent repository returns for them are added.
        /// </summary>
        private ICollection<MonitoringFlattenedProfileResult> FetchMonitoringFlattenedProfileResults(EmailNotificationSmtpSettings settings, StartNotifyEvent startNotifyEvent)
        {
            if (settings.Upcoming.Length == 0)
            {
                return Array.Empty<MonitoringFlattenedProfileResult>();
            }
            
            var monitoringFlattenedProfileResults = new LinkedList<MonitoringFlattenedProfileResult>();
            var possiblyOnceSentNotificationProfileResults = new LinkedList<MonitoringFlattenedProfileResult>();

            using (var unitOfWork = this._unitOfWorkFactory.Create())
            {
                foreach (var monitoringFlattenedProfileResult in this._profileResultsProvider.Filter(MakeFilter(settings, startNotifyEvent)).Entities)
                {
                    // In forced mode the once-sent check is skipped; a result is kept if it has no
                    // pass date or its preparation is not always available, so only passed results
                    // with always-available preparation are dropped.
                    if (startNotifyEvent.ForceSendOnlyForEmployees)
                    {
                        var isUserProfileResultExamNotPassed = !monitoringFlattenedProfileResult.DatePassed.HasValue;
                        var doNotPrepareIsAlwaysAvailable = !monitoringFlattenedProfileResult.PrepareIsAlwaysAvailable;

                        if (isUserProfileResultExamNotPassed || doNotPrepareIsAlwaysAvailable)
                        {
                            monitoringFlattenedProfileResults.AddLast(monitoringFlattenedProfileResult);
                        }

                        continue;
                    }

                    if (monitoringFlattenedProfileResult.IsOnceSentNotification(DateTime.Now))
                    {
                        possiblyOnceSentNotificationProfileResults.AddLast(monitoringFlattenedProfileResult);
                    }
                    else
                    {
                        monitoringFlattenedProfileResults.AddLast(monitoringFlattenedProfileResult);
                    }
                }

                // Held-back results are sent to the repository in chunks of 300, so 650 results
                // make three calls with 300, 300 and 50 items; whatever each call returns is
                // appended after the directly accepted results.
                foreach (var possiblyOnceSentNotificationProfileResultsChunk in possiblyOnceSentNotificationProfileResults.ChunkBy(300))
                {
                    foreach (var onceSentNotification in this._disconnectedOnceSentNotificationRepository.GetAll(possiblyOnceSentNotificationProfileResultsChunk.ToList()))
                    {
                        monitoringFlattenedProfileResults.AddLast(onceSentNotification);
                    }
                }

                // Commits the unit of work that wrapped the provider query and all the repository
                // lookups.
                unitOfWork.Commit();
            }

            return monitoringFlattenedProfileResults;
        }

        /// <summary>
        /// Forced mode sets only the empty-email, failed-profile and id restrictions; the interval,
        /// notification-preference and preparation filters apply only in a normal run.
        /// </summary>
        private static ProfileResultsFilter MakeFilter(EmailNotificationSmtpSettings settings, StartNotifyEvent startNotifyEvent)
        {
            var filter = new ProfileResultsFilter
            {
                ExcludeEntriesWithEmptyEmails = true
            };
            
            if (!startNotifyEvent.ForceSendOnlyForEmployees)
            {
                filter.Upcoming = settings.Upcoming;
                filter.EarlyAccessUpcoming = settings.EarlyAccessUpcoming;
                filter.Overdue = settings.Overdue;
                // Midnight at the start of the previous day; a run at 14:30 on any day gives 00:00
                // of the day before.
                filter.DatePassed = DateTime.Now.Date.AddDays(-1);
                filter.ExcludeEmployeeWithDisabledNotifications = true;
                filter.OnlyProfilesForEmailNotification = true;
                filter.IncludeProfilesWithoutAnyPassed = true;
                filter.ExcludePrepareIsAlwaysAvailable = true;
            }

            filter.ExcludeFailedProfiles = true;

            // Each id list is copied into the filter only when it is non-null and non-empty; an
            // empty array leaves that filter property unset.
            if (startNotifyEvent.EmployeeIds != null && startNotifyEvent.EmployeeIds.Length > 0)
            {
                filter.EmployeeIds = startNotifyEvent.EmployeeIds;
            }

            if (startNotifyEvent.GroupIds != null && startNotifyEvent.GroupIds.Length > 0)
            {
                filter.GroupIds = startNotifyEvent.GroupIds;
            }

            if (startNotifyEvent.StudyFlowIds != null && startNotifyEvent.StudyFlowIds.Length > 0)
            {
                filter.StudyFlowIds = startNotifyEvent.StudyFlowIds;
            }

            if (startNotifyEvent.ProfileIds != null && startNotifyEvent.ProfileIds.Length > 0)
            {
                filter.ProfileIds = startNotifyEvent.ProfileIds;
            }

            return filter;
        }

        /// <summary>
        /// Saves one OnceSentNotification, stamped with local time, for each employee and profile
        /// pair that has no stored record yet, and commits all saves together at the end. Pairs
        /// that already exist are left untouched, so each pair is recorded at most once across
        /// runs.
        /// </summary>
        private void MarkNotificationsAsSentOnce(ICollection<OnceSentNotificationItem> onceSentNotifications)
        {
            using (var unitOfWork = this._unitOfWorkFactory.Create())
            {
                foreach (var notificationItem in onceSentNotifications)
                {
                    if (!this._onceSentNotificationRepository.Any(notification => notification.EmployeeId == notificationItem.EmployeeId && notification.ProfileId == notificationItem.ProfileId))
                    {
                        this._onceSentNotificationRepository.Save(new OnceSentNotification
                        {
                            CreatedAt = DateTime.Now,
                            EmployeeId = notificationItem.EmployeeId,
                            ProfileId = notificationItem.ProfileId
                        });
                    }
                }

                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Does nothing unless AllowLogNotifications is set. Otherwise writes, at Warn level, one
        /// line with the notification count and a dump of selected settings fields, then each
        /// notification's NotificationInfo on its own line. Password is not among the dumped
        /// fields.
        /// </summary>
        private void LogNotificationsIfAllowed(EmailNotificationSmtpSettings settings, ICollection<EmailNotification> notifications)
        {
            if (!Settings.Default.AllowLogNotifications)
            {
                return;
            }

            var settingsString = new
            {
                settings.Transport,
                settings.ServerName,
                settings.ServerPort,
                settings.Login,
                settings.UseSsl,
                settings.SenderEmail,
                settings.Upcoming,
                settings.Overdue,
                settings.IncludeLoginAndPasswordIntoNotifications,
                settings.EmployeeEmailNotificationExamsList,
                settings.EmployeeEmailNotificationPassProfileExam,
                settings.EmployeeEmailNotificationSalutation,
                settings.SupervisorsEmailNotificationSalutation,
            }.Dump();

            this._logger.Warn(
                $"Notifications [{notifications.Count}] are about to be sent to employees. Settings: [{settingsString}].");

            foreach (var notification in notifications)
            {
                this._logger.Warn(notification.NotificationInfo);
            }
        }
    }
}
