/*
 * Template contract bundling the header, body and footer models that the email builder renders
 * together.
 */
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Footer;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Templates
{
    public interface IEmailTemplate
    {
        IEmailHeader Header { get; set; }
        IEmailContent Content { get; set; }
        IEmailFooter Footer { get; set; }
    }
}
