/*
 * Tests the email notification senders against local endpoints. The SMTP service talks to an
 * SmtpReceiver, whose received lines the tests inspect. The NetMQ sender pushes to a pull socket,
 * and the TCP sender writes to a raw TcpListener. Notification builds an HTML message from a fixed
 * sender to the given receivers. The two queue senders send EmailNotificationBatch objects as
 * JSON, and the tests read them back with ServiceStack to check batch sizes, order, copied
 * settings and the encrypted password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Security;
using NetMQ;
using NetMQ.Sockets;
using Rendarel.Notifications.Email.Contracts;
using Rendarel.Notifications.Email.NetEmail;
using Rendarel.Notifications.Email.NetMq;
using ServiceStack.Text;
using Xunit;

namespace Calvanex.UI.Tests
{
    public class EmailNotificationTests
    {
        /// <summary>
        /// IsHtml is set so the SMTP tests can expect a text/html content type; each address in to
        /// becomes one receiver.
        /// </summary>
        private static EmailNotification Notification(string subject, params string[] to)
        {
            return new EmailNotification
            {
                Message = new EmailMessage { Subject = subject, Body = "<b>Exam due</b>", IsHtml = true },
                Sender = new EmailMessageBox { EmailAddress = "noreply@calvanex.test" },
                Receivers = EmailMessageBox.CreateReceives(to),
            };
        }

        [Fact]
        public void Notification_reaches_the_smtp_server_of_the_settings()
        {
            using (var receiver = new SmtpReceiver())
            {
                // No login or password is set, so this send must not authenticate.
                var settings = new EmailNotificationSmtpSettings { ServerName = "127.0.0.1", ServerPort = receiver.Port };

                new SmtpNotificationService().Send(settings, Notification("Exams", "ivanov@calvanex.test", "petrov@calvanex.test"));

                var lines = receiver.Received();
                Assert.Contains("MAIL FROM:<noreply@calvanex.test>", lines);
                Assert.Contains("RCPT TO:<ivanov@calvanex.test>", lines);
                Assert.Contains("RCPT TO:<petrov@calvanex.test>", lines);
                Assert.Contains("Subject: Exams", lines);
                Assert.Contains(lines, l => l.StartsWith("Content-Type: text/html"));
                Assert.Contains("<b>Exam due</b>", lines);
                // With no credentials set, no AUTH command is sent.
                Assert.DoesNotContain(lines, l => l.StartsWith("AUTH"));
            }
        }

        [Fact]
        public void Credentials_are_used_only_when_login_and_password_are_both_set()
        {
            // A password of a single space counts as not set: no AUTH is sent even though the
            // server advertises it, while a real password leads to AUTH.
            foreach (var (password, authenticates) in new[] { ("secret", true), (" ", false) })
            {
                using (var receiver = new SmtpReceiver(advertiseAuth: true))
                {
                    var settings = new EmailNotificationSmtpSettings { ServerName = "127.0.0.1", ServerPort = receiver.Port, Login = "mailer", Password = password };

                    new SmtpNotificationService().Send(settings, Notification("Exams", "ivanov@calvanex.test"));

                    Assert.Equal(authenticates, receiver.Received().Any(l => l.StartsWith("AUTH")));
                }
            }
        }

        [Fact]
        public void A_refused_recipient_or_an_absent_server_fails_the_send()
        {
            // The reply callback answers every RCPT command with 550, which refuses the recipient.
            using (var receiver = new SmtpReceiver(reply: c => c.StartsWith("RCPT") ? "550 no such user" : null))
            {
                var settings = new EmailNotificationSmtpSettings { ServerName = "127.0.0.1", ServerPort = receiver.Port };
                Assert.ThrowsAny<SmtpException>(() => new SmtpNotificationService().Send(settings, Notification("Exams", "nobody@calvanex.test")));
            }

            // Binding to port 0 and then stopping yields a port that has no listener, so the
            // connection attempt fails.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            var absent = new EmailNotificationSmtpSettings { ServerName = "127.0.0.1", ServerPort = port };
            Assert.ThrowsAny<SmtpException>(() => new SmtpNotificationService().Send(absent, Notification("Exams", "ivanov@calvanex.test")));
        }

        [Fact]
        public void NetMq_sender_pushes_batches_of_ten_that_the_worker_reads()
        {
            using (var pull = new PullSocket())
            using (var push = new PushSocket())
            {
                var port = pull.BindRandomPort("tcp://127.0.0.1");
                push.Connect("tcp://127.0.0.1:" + port);
                // The server in the settings is never contacted here; it is only checked to be
                // copied into every batch along with NotifyOption.
                var settings = new EmailNotificationSmtpSettings { ServerName = "smtp.calvanex.test", ServerPort = 25, NotifyOption = NotifyOption.Employee };
                // 23 notifications with one receiver each: batches of ten give 10, 10 and 3.
                var notifications = Enumerable.Range(1, 23).Select(i => Notification("N" + i, "e" + i + "@calvanex.test")).ToArray();

                new NotificationServiceBasedOnNetMq(push).Send(settings, notifications);

                // Exactly three frames are read; ReceiveFrameBytes blocks until each frame
                // arrives.
                var batches = Enumerable.Range(0, 3)
                    .Select(_ => JsonSerializer.DeserializeFromString<EmailNotificationBatch>(Encoding.UTF8.GetString(pull.ReceiveFrameBytes())))
                    .ToList();
                Assert.Equal(new[] { 10, 10, 3 }, batches.Select(b => b.Notifications.Count));
                // The subjects across the batches must keep the order in which the notifications
                // were sent.
                Assert.Equal(notifications.Select(n => n.Message.Subject), batches.SelectMany(b => b.Notifications).Select(n => n.Message.Subject));
                Assert.All(batches, b => Assert.Equal("smtp.calvanex.test", b.NotificationSettings.ServerName));
                Assert.All(batches, b => Assert.Equal(NotifyOption.Employee, b.NotificationSettings.NotifyOption));
                Assert.Equal("e23@calvanex.test", batches[2].Notifications.Last().Receivers.Single().EmailAddress);
            }
        }

        [Fact]
        public void Tcp_sender_hands_the_batch_on_with_the_password_encrypted_for_the_worker()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // ReadToEnd returns only when the sender closes the connection, so received.Result
                // below waits for the whole batch.
                var received = Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var reader = new System.IO.StreamReader(client.GetStream(), Encoding.UTF8))
                        return reader.ReadToEnd();
                });
                var settings = new EmailNotificationSmtpSettings { ServerName = "127.0.0.1", ServerPort = 25, Password = "p@ssw0rd" };

                new NotificationServiceBasedOnTcpSocket("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port).Send(settings, Notification("Exams", "ivanov@calvanex.test"));

                var batch = JsonSerializer.DeserializeFromString<EmailNotificationBatch>(received.Result);
                Assert.Equal("Exams", batch.Notifications.Single().Message.Subject);
                Assert.NotEqual("p@ssw0rd", batch.NotificationSettings.Password);
                // The password arrives as base64 of the encrypted bytes; a new RijndaelEncryptor
                // must decrypt it back to the original.
                Assert.Equal("p@ssw0rd", new RijndaelEncryptor().Decrypt(Convert.FromBase64String(batch.NotificationSettings.Password)).GetString());
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
