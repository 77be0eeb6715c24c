/*
 * Footer holding text rows, each rendered as its own paragraph.
 */
using System.Collections.Generic;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Footer
{
    public class Footer: IEmailFooter
    {
        public IList<string> Rows { get; set; }
    }
}
