/*
 * Footer contract: ordered text rows that the builder wraps in paragraphs.
 */
using System.Collections.Generic;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Footer
{
    public interface IEmailFooter
    {
        IList<string> Rows { get; set; }
    }
}
