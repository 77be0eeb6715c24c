/*
 * Sends a batch of email notifications to a remote service over a raw TCP connection instead of
 * delivering them itself. Send swaps the settings' password for an encrypted Base64 form,
 * serializes the settings and notifications together as one JSON document, writes it as UTF-8 to
 * the socket, and then restores the original password.
 */
using System.Net.Sockets;
using System.Text;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Security;
using ServiceStack.Text;
using Rendarel.Notifications.Email.Contracts;

namespace Rendarel.Notifications.Email.NetEmail
{
    public class NotificationServiceBasedOnTcpSocket :  INotificationServiceBasedOnTcpSocket, INotificationService
    {
        private readonly string _host;
        private readonly int _port;
        private readonly IEncryptor _encryptor = new RijndaelEncryptor();

        public NotificationServiceBasedOnTcpSocket(string host ,int port)
        {
            _host = host;
            _port = port;
        }


        public void Send(EmailNotificationSmtpSettings notificationSettings, params EmailNotification[] notifications)
        {
            var originalPassword = notificationSettings.Password;
            // This changes the caller's object in place, so the finally block must put the plain
            // password back, even when the connect or the write fails.
            notificationSettings.Password = System.Convert.ToBase64String(new RijndaelEncryptor().Encrypt(notificationSettings.Password.GetBytes()));
            try
            {
            using (var tcpClient = new TcpClient())
            {
                tcpClient.Connect(_host, _port);
                using (var netStream = tcpClient.GetStream())
                {
                    var batch = new EmailNotificationBatch
                    {
                        NotificationSettings = notificationSettings,
                        Notifications = notifications,
                    };

					var jsonBatch = JsonSerializer.SerializeToString(batch);

                	var bytes = Encoding.UTF8.GetBytes(jsonBatch);
                    // No length prefix or delimiter is written, so the payload ends only where the
                    // connection closes as the stream and client are disposed.
                    netStream.Write(bytes,0,bytes.Length);
                }
            }
            }
            finally
            {
                notificationSettings.Password = originalPassword;
            }
        }
    }
}
