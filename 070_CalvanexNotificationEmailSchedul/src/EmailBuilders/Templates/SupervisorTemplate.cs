/*
 * Fills the header, content and footer of a supervisor report email from localized resource
 * strings, with the supervisor's name in the greeting and the node address in the footer. The
 * content blocks are left unset here. The scheduler assigns them after construction and before the
 * template goes to the email builder.
 */
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content;
using System.Collections.Generic;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Templates
{
    using Calvanex.Notification.Email.Scheduler.I18N;

    internal class SupervisorTemplate : IEmailTemplate
    {
        public SupervisorTemplate(
            string supervisorFullName
            , string nodeUrl)
        {
            // Blue header. Only the greeting is formatted, with the supervisor's full name filling
            // its single placeholder.
            Header = new Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header.Header()
            {
                Title = Email.TitleSupervisor,
                Appeal = string.Format(Email.Appeal, supervisorFullName),
                Prologue = Email.PrologueSupervisor,
                SubTitle = Email.SubTitleSupervisor,
                HeaderTheme = Components.Header.HeaderTheme.Blue,
            };

            // Points theme with an empty epilogue, so no closing text follows the list.
            Content = new Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content.Content()
            {
                ContentTheme = ContentTheme.Points,
                Epilogue = string.Empty
            };

            Footer = new Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Footer.Footer()
            {
                Rows = new List<string>()
                {
                    Email.FooterAutomatically,
                    string.Format(Email.FooterQuestions, nodeUrl),
                    Email.FooterDevelopers
                }
            };
        }

        public Components.Header.IEmailHeader Header { get; set; }

        public Components.Content.IEmailContent Content { get; set; }

        public Components.Footer.IEmailFooter Footer { get; set; }
    }
}
