using System.Collections.Generic;
using System.Linq;

namespace Rendarel.Notifications.Email.Contracts
{
    public class EmailMessageBox
    {
        public string EmailAddress { get; set; }

        public static ICollection<EmailMessageBox> CreateReceives(params string[] emailAddresses)
        {
            return emailAddresses.Select(address => new EmailMessageBox { EmailAddress = address }).ToList();
        }

        /// <summary>
        /// The sender address of the settings, or the given default when the settings have none.
        /// </summary>
        public static EmailMessageBox CreateSender(EmailNotificationSmtpSettings settings, string defaultSenderEmail)
        {
            return new EmailMessageBox { EmailAddress = string.IsNullOrWhiteSpace(settings.SenderEmail) ? defaultSenderEmail : settings.SenderEmail };
        }
    }
}
