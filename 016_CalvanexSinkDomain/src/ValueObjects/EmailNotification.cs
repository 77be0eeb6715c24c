/*
 * One email message with its sender and receivers.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Sink.Domain.ValueObjects
{
    public class EmailNotification
    {
        public EmailMessage Message { get; set; }

        public EmailMessageBox Sender { get; set; }

        public ICollection<EmailMessageBox> Receivers { get; set; }

        /// <summary>
        /// Joins the trimmed addresses with single commas and no spaces. Receivers and each
        /// EmailAddress must be non-null.
        /// </summary>
        public string PrintReceiversEmails() => string.Join(",", Receivers.Select(r => r.EmailAddress.Trim()));
    }
}
