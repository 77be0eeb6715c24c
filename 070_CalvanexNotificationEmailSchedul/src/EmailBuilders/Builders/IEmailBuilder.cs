/*
 * Contract for turning an email template into the final HTML body string.
 */
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Templates;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Builders
{
    public interface IEmailBuilder
    {
        string Build(IEmailTemplate template);
    }
}
