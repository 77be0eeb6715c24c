/*
 * Sends email notifications through Exchange Web Services. SendAsync builds one ExchangeService
 * from the settings: the Transport value is mapped to an Exchange version and the decrypted
 * password to credentials. It then sends each notification in turn with Send. All work finishes
 * synchronously before the completed task is returned. Setup errors, such as an unmapped transport
 * or a malformed server URL, throw out of SendAsync. A failure for one notification is logged and
 * the rest are still sent.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Extensions.Logging;
using Calvanex.Sink.Domain.ValueObjects;
using Task = System.Threading.Tasks.Task;

namespace Calvanex.Sink.Domain.Implementations
{
    public class MSExchangeNotificationService : INotificationService
    {
        private readonly ILogger _log;
        
        public MSExchangeNotificationService(ILogger log)
        {
            _log = log;
        }
        
        public Task SendAsync(EmailNotificationSmtpSettings notificationSettings, params EmailNotification[] notifications)
        {
            // ServerName must be an absolute URL of the Exchange service; ServerPort and UseSsl
            // are not read here. TraceFlags has no effect while TraceEnabled is false.
            var exchangeService = new ExchangeService(ConvertProtocolToExchangeVersion(notificationSettings.Transport))
            {
                TraceEnabled = false, 
                TraceFlags = TraceFlags.All,
                Url = new Uri(notificationSettings.ServerName),
                Credentials = new WebCredentials(notificationSettings.Login, notificationSettings.GetDecryptedPassword())
            };

            foreach (var notification in notifications)
            {
                Send(notification, exchangeService);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Adds every receiver, trimmed, as a To recipient. The notification's Sender and the
        /// message's IsHtml flag are not used.
        /// </summary>
        private void Send(EmailNotification notification, ExchangeService exchangeService)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.EmailMessage message = new Microsoft.Exchange.WebServices.Data.EmailMessage(exchangeService)
                {
                    Subject = notification.Message.Subject,
                    Body = notification.Message.Body
                };

                foreach (var receiver in notification.Receivers)
                {
                    message.ToRecipients.Add(receiver.EmailAddress.Trim());
                }

                message.Send();
            }
            catch (Exception e)
            {
                _log.LogError($"Unexpected error occurred while sending notification [{notification.PrintReceiversEmails()}]: [{e}]");
            }
        }

        /// <summary>
        /// Maps each of the six listed Transport values to the matching Exchange version. Any other
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        private static ExchangeVersion ConvertProtocolToExchangeVersion(Transport transport)
        {
            ExchangeVersion exchangeVersion;
            switch (transport)
            {
                case Transport.Exchange2007_SP1:
                    exchangeVersion = ExchangeVersion.Exchange2007_SP1;
                    break;
                case Transport.Exchange2010:
                    exchangeVersion = ExchangeVersion.Exchange2010;
                    break;
                case Transport.Exchange2010_SP1:
                    exchangeVersion = ExchangeVersion.Exchange2010_SP1;
                    break;
                case Transport.Exchange2010_SP2:
                    exchangeVersion = ExchangeVersion.Exchange2010_SP2;
                    break;
                case Transport.Exchange2013:
                    exchangeVersion = ExchangeVersion.Exchange2013;
                    break;
                case Transport.Exchange2013_SP1:
                    exchangeVersion = ExchangeVersion.Exchange2013_SP1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(transport), transport, null);
            }
            
            return exchangeVersion;
        }

    }
}
