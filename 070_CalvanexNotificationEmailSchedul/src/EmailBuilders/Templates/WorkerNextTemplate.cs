/*
 * Worker notification template: a blue header addressed to the worker by name, a Default-theme
 * body with the worker epilogue, and the base footer carrying the node URL.
 */
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Footer;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header;
using I18N = Calvanex.Notification.Email.Scheduler.I18N;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Templates
{
    public class WorkerNextTemplate : WorkerTemplateBase
    {
        /// <summary>
        /// Leaves Header and Content null and the footer URL empty, so both must be set before
        /// building.
        /// </summary>
        public WorkerNextTemplate() : base("") { }

        /// <summary>
        /// Blocks are not set here; the caller must fill Content.Blocks before Build iterates them.
        /// </summary>
        public WorkerNextTemplate(string workerFullName, string nodeUrl) : base(nodeUrl)
        {
            //Шаблон шапки
            Header = new Header
            {
                Title = I18N.Email.TitleWorker,
                Appeal = string.Format(I18N.Email.Appeal, workerFullName),
                Prologue = I18N.Email.PrologueWorker,
                SubTitle = I18N.Email.SubTitleWorker,
                HeaderTheme = HeaderTheme.Blue
            };
            //Контент
            Content = new Content
            {
                ContentTheme = ContentTheme.Default,
                Epilogue = I18N.Email.EpilogueWorker
            };
        }
    }
}
