/*
 * Delivers email notifications directly through one SMTP client built from the given settings,
 * sending one message per notification with every receiver in its To list.
 */
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Rendarel.Notifications.Email.NetEmail
{
	public class SmtpNotificationService : Contracts.INotificationService
	{
		public void Send(Contracts.EmailNotificationSmtpSettings notificationSettings, params Contracts.EmailNotification[] notifications)
		{
			using (var client = new SmtpClient
			{
				Port = notificationSettings.ServerPort,
				Host = notificationSettings.ServerName,
				EnableSsl = notificationSettings.UseSsl,
			})
			{

            // Credentials are attached only when both login and password are non-blank; otherwise
            // the client sends without authentication.
            if (!string.IsNullOrWhiteSpace(notificationSettings.Login) && !string.IsNullOrWhiteSpace(notificationSettings.Password))
            {
                client.Credentials = new NetworkCredential(notificationSettings.Login, notificationSettings.Password);
            }

			foreach (var notification in notifications)
			{
				var mail = new MailMessage
				{
					Subject = notification.Message.Subject,
					Body = notification.Message.Body,
					IsBodyHtml = notification.Message.IsHtml,
					From = new MailAddress(notification.Sender.EmailAddress),
				};

				foreach (var receiverBox in notification.Receivers)
				{
					mail.To.Add(receiverBox.EmailAddress);
				}

			    // The callback is a static setting, so it applies to the whole application domain
			    // and not just this client, accepting only certificates with no policy errors.
			    ServicePointManager.ServerCertificateValidationCallback = (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

				// An exception here ends the loop, so later notifications in the array are not
				// sent.
				client.Send(mail);
			}
			}
		}

        
	}
}
