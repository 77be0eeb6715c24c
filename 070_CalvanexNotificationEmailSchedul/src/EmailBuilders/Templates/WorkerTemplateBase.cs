/*
 * Base for worker templates that builds only the three-row footer, inserting the node URL into the
 * questions row. Header and Content stay null for subclasses or callers to set before the email is
 * built.
 */
using System.Collections.Generic;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Footer;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header;
using I18N = Calvanex.Notification.Email.Scheduler.I18N;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Templates
{
    public class WorkerTemplateBase : IEmailTemplate
    {
        /// <summary>
        /// An empty nodeUrl still produces the questions row, with nothing substituted into it.
        /// </summary>
        public WorkerTemplateBase(string nodeUrl = "")
        {
            //Шаблон подвала
            Footer = new Footer()
            {
                Rows = new List<string>()
                {
                    I18N.Email.FooterAutomatically,
                    string.Format(I18N.Email.FooterQuestions, nodeUrl),
                    I18N.Email.FooterDevelopers
                }
            };
        }

        public IEmailHeader Header { get; set; }
        public IEmailContent Content { get; set; }
        public IEmailFooter Footer { get; set; }
    }
}
