using System.Collections.Generic;

namespace Rendarel.Notifications.Email.Contracts
{
    public class EmailNotification
    {
        public EmailMessage Message { get; set; }

        public EmailMessageBox Sender { get; set; }

        public ICollection<EmailMessageBox> Receivers { get; set; }

        /// <summary>
        /// Text for the logs: who the notification is for.
        /// </summary>
        public string NotificationInfo { get; set; }
    }
}
