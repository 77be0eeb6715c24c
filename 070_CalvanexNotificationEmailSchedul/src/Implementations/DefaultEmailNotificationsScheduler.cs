/*
 * Turns a batch of exam results into email notifications, depending on the notify option in the
 * SMTP settings: one per worker with an address, and one per responsible person with an address.
 * Schedule decides which branches run and collects their output, with worker messages first when
 * both run. Each branch maps results into Blocks of Exams, picks a template and lets EmailBuilder
 * render it to HTML. It then wraps the body with receivers and a sender built from the settings.
 */
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Builders;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Helpers;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Templates;
using Calvanex.Notification.Email.Scheduler.I18N;
using Rendarel.Notifications.Email.Contracts;
using Calvanex.Briefing.UI;

namespace Calvanex.Notification.Email.Scheduler.Implementations
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Defines <see cref="DefaultEmailNotificationsScheduler"/> type.
    /// </summary>
    internal class DefaultEmailNotificationsScheduler : IEmailNotificationsScheduler
    {
        /// <summary>
        /// Schedules notifications.
        /// </summary>
        /// <param name="settings">Smtp settings.</param>
        /// <param name="profileExamsBatch"><see cref="ProfileExamsBatch"/> instance.</param>
        /// <returns>Collection of <see cref="EmailNotification"/>s.</returns>
        public ICollection<EmailNotification> Schedule(EmailNotificationSmtpSettings settings, ProfileExamsBatch profileExamsBatch)
        {
            var notifications = new List<EmailNotification>();

            // Employee branch: results without a worker email are dropped, and the rest are
            // grouped by WorkerId, so each worker gets one message covering all their materials.
            if (settings.NotifyOption == NotifyOption.All || settings.NotifyOption == NotifyOption.Employee)
            {
                notifications.AddRange(
                    profileExamsBatch.Exams.Where(pe => !string.IsNullOrWhiteSpace(pe.Material.WorkerEmail))
                        .GroupBy(pe => new { pe.Material.WorkerId })
                        .Select(e => MakeEmployeeNotification(settings, profileExamsBatch.NodeUrl, e.ToList()))
                        .ToList());
            }
            
            if (settings.NotifyOption == NotifyOption.All || settings.NotifyOption == NotifyOption.Supervisor)
            {
                // Collects every result each responsible person with a non-blank email is listed
                // on. A result with two responsibles lands in both lists. Key matching follows
                // Responsible's own equality.
                var responsibleEmails = new Dictionary<Responsible, ICollection<MaterialResult>>();
                foreach (var result in profileExamsBatch.Exams)
                {
                    if (result.Responsibles.Count() > 0)
                    {
                        foreach (var responsible in result.Responsibles.Where(r => !string.IsNullOrWhiteSpace(r.Email)))
                        {
                            if (responsibleEmails.ContainsKey(responsible))
                            {
                                responsibleEmails[responsible].Add(result);
                            }
                            else
                            {
                                responsibleEmails.Add(responsible, new Collection<MaterialResult> { result });
                            }
                        }
                    }

                    
                }
                
                // Runs even when the dictionary is empty, and adds nothing in that case.
                notifications.AddRange(MakeSupervisorNotifications(settings, profileExamsBatch.NodeUrl, responsibleEmails));
            }


            return notifications;
        }

        private static EmailNotification MakeEmployeeNotification(
            EmailNotificationSmtpSettings settings,
            string nodeUrl,
            ICollection<MaterialResult> materials)
        {
            var builder = new EmailBuilder();

            // Each material becomes its own Block holding one Exam, sorted by next date. A worker
            // with three materials gets three one-exam blocks, earliest date first.
            var workerTemplate = materials.Select(m => new Block()
            {
                FullName = m.Material.WorkerFullName,
                Exams = new List<Exam>() {
                    new Exam() {
                        Name = m.Material.MaterialName,
                        Cause = m.Material.Cause,
                        NextDate = EmailHelpers.GetDateFromString(m.Material.NextDate),
                        Type = m.Material.MaterialType.ToFriendlyString(),
                        IsOverdue = EmailHelpers.GetIsOverdue(EmailHelpers.GetDateFromString(m.Material.NextDate), settings)
                    }
                }
            }).OrderBy(b => b.Exams.First().NextDate).ToList();

            IEmailTemplate template;
            // Template choice: a single overdue exam is enough to select the overdue template.
            // With none overdue, the next-exams template is used.
            if (workerTemplate.Any(b => b.Exams.First().IsOverdue))
            {
                template = new WorkerOverdueTemplate(materials.First().Material.WorkerFullName, nodeUrl);

                // Mixed case: when some exams are overdue and some are not, the worker epilogue is
                // set on the content.
                if (workerTemplate.Any(b => !b.Exams.First().IsOverdue))
                {
                    template.Content.Epilogue = I18N.Email.EpilogueWorker;
                }
            }
            else
            {
                template = new WorkerNextTemplate(materials.First().Material.WorkerFullName, nodeUrl);
            }

            // Blocks are assigned after the template is chosen and before Build renders it.
            template.Content.Blocks = workerTemplate;

            // All materials in the group share one WorkerId, so the recipient address is taken
            // from the first.
            return new EmailNotification()
            {
                Message = new EmailMessage()
                {
                    IsHtml = true,
                    Subject = Properties.Settings.Default.EmployeeNotificationSubject,
                    Body = builder.Build(template)
                },
                Receivers = EmailMessageBox.CreateReceives(materials.First().Material.WorkerEmail),
                Sender = EmailMessageBox.CreateSender(settings, Properties.Settings.Default.SenderEmail)
            };
        }

        private static ICollection<EmailNotification> MakeSupervisorNotifications(
            EmailNotificationSmtpSettings settings,
            string nodeUrl,
            IDictionary<Responsible, ICollection<MaterialResult>> responsibleEmails)
        {
            var messages = new Collection<EmailNotification>();
            var builder = new EmailBuilder();

            foreach (var email in responsibleEmails)
            {
                var supervisorTemplate = new SupervisorTemplate(email.Key.FullName, nodeUrl);

                // Unlike the worker email, results are regrouped by WorkerId, so each employee
                // forms one block listing all their exams, titled "name, subdivision".
                supervisorTemplate.Content.Blocks = email.Value.GroupBy(w => w.Material.WorkerId).Select(g => new Block()
                {
                    FullName = string.Format("{0}, {1}", g.First().Material.WorkerFullName, g.First().Material.Subdivision),
                    Exams = g.Select(e => new Exam()
                    {
                        Name = e.Material.MaterialName,
                        Cause = e.Material.Cause,
                        NextDate = EmailHelpers.GetDateFromString(e.Material.NextDate),
                        Type = e.Material.MaterialType.ToFriendlyString(),
                        IsOverdue = EmailHelpers.GetIsOverdue(EmailHelpers.GetDateFromString(e.Material.NextDate), settings)
                    }).ToList()
                }).ToList();

                // The responsible's Email may hold several addresses separated by semicolons. For
                // example, "a@x;b@x" yields two receivers of one message.
                messages.Add(new EmailNotification()
                {
                    Message = new EmailMessage()
                    {
                        IsHtml = true,
                        Subject = Properties.Settings.Default.SupervisorNotificationSubject,
                        Body = builder.Build(supervisorTemplate)
                    },
                    Receivers = EmailMessageBox.CreateReceives(email.Key.Email.Split(';')),  
                    Sender = EmailMessageBox.CreateSender(settings, Properties.Settings.Default.SenderEmail)
                });
            }

            return messages;
        }
    }
}
