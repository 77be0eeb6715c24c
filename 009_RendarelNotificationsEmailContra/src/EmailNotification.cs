using System.Collections.Generic;

namespace Rendarel.Notifications.Email.Contracts
{
    /// <summary>
    /// One e-mail to send: its message, its sender's box and the boxes it goes to.
    /// </summary>
    public class EmailNotification
    {
        public EmailMessage Message { get; set; }

        public EmailMessageBox Sender { get; set; }

        public ICollection<EmailMessageBox> Receivers { get; set; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public bool IsHtml { get; set; }
    }

    public class EmailMessageBox
    {
        public string EmailAddress { get; set; }
    }
}
