/*
 * Drives the e-mail worker's Runner on a background thread. Notification batches are pushed to it
 * over a NetMQ push socket, and the test reads what a local aiosmtpd server stored in a Maildir.
 * Each test instance starts its own SMTP server on a free port and kills it in Dispose. The worker
 * thread is started once per process under WorkerLock and is never stopped. The SMTP settings
 * travel inside each batch, which is how letters reach this instance's server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Calvanex.Notification.Email.Worker;
using NetMQ.Sockets;
using Rendarel.Notifications.Email.Contracts;
using Rendarel.Notifications.Email.NetMq;
using Xunit;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// The e-mail worker module (019) as the platform runs it: its Runner pulls batches from its
    /// ReceiverEndpoint (default tcp://localhost:5559) and sends each letter over SMTP; the
    /// batches are pushed by 080's NetMQ sender, the letters land in Debian's aiosmtpd (a Maildir).
    /// </summary>
    public sealed class EmailWorkerTests : IDisposable
    {
        private static readonly object WorkerLock = new object();
        /// <summary>
        /// Read and set only under WorkerLock, so later test instances reuse the worker already
        /// running.
        /// </summary>
        private static bool _workerStarted;

        private readonly string _maildir = Path.Combine(Path.GetTempPath(), "calvanex-mail-" + Guid.NewGuid().ToString("N"));
        private readonly Process _smtp;
        private readonly int _smtpPort = Installation.FreePort();

        public EmailWorkerTests()
        {
            Installation.Ensure();
            // Runs aiosmtpd without setuid (-n) on this instance's free port, with the Mailbox
            // handler writing each letter into _maildir.
            _smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m aiosmtpd -n -l 127.0.0.1:" + _smtpPort + " -c aiosmtpd.handlers.Mailbox " + _maildir)
            { UseShellExecute = false });
            // Sending before the server listens would lose the batch. WaitForPort gives up
            // silently after about ten seconds.
            WaitForPort(_smtpPort);
            lock (WorkerLock)
            {
                if (!_workerStarted)
                {
                    // Run gets null and empty settings, so the worker uses its default receiver
                    // endpoint, the one the test binds its push socket to. As a background thread
                    // it does not keep the process alive.
                    new Thread(() => new Runner().Run(null, new Dictionary<string, string>())) { IsBackground = true }.Start();
                    _workerStarted = true;
                }
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the server has already exited;
            // WaitForExit still returns in that case.
            try { _smtp.Kill(); } catch (InvalidOperationException) { }
            _smtp.WaitForExit();
        }

        private EmailNotificationSmtpSettings Smtp(string password = null)
        {
            // A null password is the normal case. The test also passes a non-Base64 password to
            // make the worker drop the whole batch.
            return new EmailNotificationSmtpSettings { ServerName = "127.0.0.1", ServerPort = _smtpPort, Password = password };
        }

        /// <summary>
        /// The body is the subject wrapped in a paragraph and sent as HTML. Calling it without
        /// receivers gives the letter the worker is expected to skip.
        /// </summary>
        private static EmailNotification Letter(string subject, params string[] receivers)
        {
            return new EmailNotification
            {
                Message = new EmailMessage { Subject = subject, Body = "<p>" + subject + "</p>", IsHtml = true },
                Sender = new EmailMessageBox { EmailAddress = "calvanex@example.test" },
                Receivers = EmailMessageBox.CreateReceives(receivers)
            };
        }

        /// <summary>
        /// Polls the Maildir 'new' folder up to 150 times, 100 ms apart (about fifteen seconds). It
        /// returns every file's text once at least atLeast files exist, and an empty list on
        /// timeout so the caller's assertion fails.
        /// </summary>
        private List<string> Mails(int atLeast)
        {
            var folder = Path.Combine(_maildir, "new");
            for (var i = 0; i < 150; i++)
            {
                var files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
                if (files.Length >= atLeast)
                    return files.Select(File.ReadAllText).ToList();
                Thread.Sleep(100);
            }
            return new List<string>();
        }

        [Fact]
        public void PushedLetters_AreSentOverSmtp_OnlyValidOnesAndOnlyFromBatchesWhosePasswordDecrypts()
        {
            using (var push = new PushSocket())
            {
                // Binds on the endpoint the worker's receiver reads from; the worker connects to
                // it, so the binding can come after the worker starts.
                push.Bind("tcp://127.0.0.1:5559");
                var sender = new NotificationServiceBasedOnNetMq(push);

                // A stored password that is not the encryptor's Base64: the whole batch is dropped.
                sender.Send(Smtp("not base64!"), Letter("Dropped batch", "petrov@example.test"));
                // A letter without receivers is skipped; the other one of the batch goes out.
                sender.Send(Smtp(), Letter("Next exam", "ivanov@example.test"), Letter("No receivers"));

                // The first poll waits for the valid letter. After a further second the folder is
                // read again, so a letter from the dropped batch or the receiver-less one arriving
                // late would fail Assert.Single.
                var mails = Mails(1);
                Thread.Sleep(1000);
                mails = Mails(1);
                Assert.Single(mails);
                Assert.Contains("Subject: Next exam", mails[0]);
                Assert.Contains("To: ivanov@example.test", mails[0]);
                Assert.Contains("From: calvanex@example.test", mails[0]);
            }
        }

        /// <summary>
        /// Up to 100 connection attempts 100 ms apart; it returns at the first one that succeeds.
        /// </summary>
        private static void WaitForPort(int port)
        {
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
