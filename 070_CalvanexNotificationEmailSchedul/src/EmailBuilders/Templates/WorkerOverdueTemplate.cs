/*
 * Sets up a red-themed header and default-themed content for a worker whose list includes overdue
 * exams. The node URL is passed on to the base class, and the footer is not set here.
 */
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Templates
{
    using Calvanex.Notification.Email.Scheduler.I18N;

    public class WorkerOverdueTemplate : WorkerTemplateBase
    {
        /// <summary>
        /// Passes an empty node URL to the base class and sets no header or content of its own.
        /// </summary>
        public WorkerOverdueTemplate()
            : base("")
        {
        }


        public WorkerOverdueTemplate(
            string workerFullName
            , string nodeUrl)
            : base(nodeUrl)
        {
            Header = new Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header.Header()
            {
                Title = Email.TitleOverdueWorker,
                Appeal = string.Format(Email.Appeal, workerFullName),
                Prologue = Email.PrologueOverdueWorker,
                SubTitle = Email.SubTitleOverdueWorker,
                HeaderTheme = Components.Header.HeaderTheme.Red
            };

            // The default content theme carries the worker epilogue from the start.
            Content = new Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content.Content()
            {
                ContentTheme = ContentTheme.Default,
                Epilogue = Email.EpilogueWorker
            };
        }
    }
}
