/*
 * Runs a worker that reads UTF-8 JSON email batches from a NetMQ pull socket and sends each
 * notification over SMTP. Each frame is deserialized into a batch, and blank, unparsable or
 * incomplete frames are logged and dropped. If the batch's password is not blank, it is treated as
 * Base64 ciphertext and replaced in place by its decrypted text before anything is sent. The
 * notifications are then validated and sent in parallel through one shared SMTP service and the
 * batch's settings, and a failure is logged and affects only that notification.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Calvanex.Notification.Email.Worker.Properties;
using log4net;
using NetMQ;
using NetMQ.Sockets;
using JALNOTIX.Core;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Security;
using ServiceStack.Text;
using Rendarel.Notifications.Email.Contracts;
using Rendarel.Notifications.Email.NetEmail;

namespace Calvanex.Notification.Email.Worker
{
    public class Runner : IModuleRunner
    {
        #region Fields
        /// <summary>
        /// Shared by all calls, and TryDecrypt uses it for every batch password.
        /// </summary>
        private static readonly IEncryptor _encryptor = new RijndaelEncryptor();

        private static readonly ILog _logger = JALNOTIX.Core.Logging.Log.CreateLogger("calvanex-notification-email-worker");
        #endregion Fields

        #region Methods
        /// <summary>
        /// Blocks the calling thread for the worker's lifetime, and module and moduleParams are
        /// never read.
        /// </summary>
        public void Run(JALNOTIX.Core.IModule module, System.Collections.Generic.IDictionary<string, string> moduleParams)
        {
            _logger.InfoFormat("calvanex-notification-email-worker has been started.");

            using (var pullSocket = new PullSocket())
            {
                pullSocket.Connect(Settings.Default.ReceiverEndpoint);

                _logger.Info("calvanex-notification-email-worker has connected to the swarm successfully.");

                // One instance is created per run and shared by every parallel send below.
                var notificationService = new SmtpNotificationService();

                // The loop has no exit, so Receive blocks until the next frame arrives. The socket
                // is disposed only if an exception escapes the loop.
                while (true)
                {
                    EmailNotificationBatch batch;
                    // The frame's bytes are decoded as UTF-8 before JSON parsing, so the sender
                    // must encode text the same way.
                    var message = Encoding.UTF8.GetString(pullSocket.ReceiveFrameBytes());

                    _logger.Info($"Batch messages has been received [{message.Length} characters].");

                    // On false the reason is already logged, and the loop goes back to waiting for
                    // the next frame.
                    if (TryDeserialize(message, out batch))
                    {
                        _logger.Info("Batch messages has been deserialized successfully.");

                        try
                        {
                            // Overwrites the encrypted value inside the batch, so the decrypted
                            // password is what the SMTP service receives.
                            batch.NotificationSettings.Password = TryDecrypt( batch.NotificationSettings.Password);
                        }
                        catch (Exception exception)
                        {
                            _logger.Error($"Password decryption failed: [{exception.Message}]");

                            // A bad password drops the whole batch, so none of its notifications
                            // is sent.
                            continue;
                        }
                       
                        _logger.Info("Password has been decrypted successfully.");

                        // Parallel.ForEach returns only after every notification has been handled,
                        // so the next frame is not read until this batch finishes.
                        Parallel.ForEach(batch.Notifications, notification =>
                        {
                            string error;

                            if (!IsValid(notification, out error))
                            {
                                _logger.Error(error);

                                // Returning leaves only this iteration, which skips just this
                                // notification.
                                return;
                            }

                            try
                            {
                                _logger.Info($"Notification is abou to be sent [{TypeSerializer.Dump(notification)}].");

                                // Sending one notification per call keeps a failure from affecting
                                // the rest of the batch.
                                notificationService.Send(batch.NotificationSettings, new[] { notification });

                                Log("SEND MESSAGE FROM [{0}] FOR [{1}] IS SUCCESSFUL", notification);
                            }
                            catch (Exception exception)
                            {
                                _logger.Error($"SEND MESSAGE FROM [{notification.Sender.EmailAddress}] FOR [{TypeSerializer.Dump(notification)}] IS FAILED: [{exception}]");
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Blank input passes through unchanged, so a batch with no password still proceeds. Any
        /// other value must be Base64, and a malformed string throws a FormatException, which the
        /// caller catches.
        /// </summary>
        private static string TryDecrypt(string encryptedPassword)
        {
            if (string.IsNullOrWhiteSpace(encryptedPassword))
            {
                return encryptedPassword;
            }

            return _encryptor.Decrypt(Convert.FromBase64String(encryptedPassword)).GetString();
        }

        /// <summary>
        /// Joins only the non-blank receiver addresses with "; ". For example, receivers "a@x", ""
        /// and "b@x" log as "a@x; b@x".
        /// </summary>
        private static void Log(string messageFormate, EmailNotification notification)
        {
            _logger.InfoFormat(
                messageFormate,
                notification.Sender.EmailAddress,
                string.Join("; ", notification.Receivers.Where(r => !string.IsNullOrWhiteSpace(r.EmailAddress)).Select(r => r.EmailAddress)));
        }

        /// <summary>
        /// The checks run in order, and the first failure sets errors. Receivers only need a
        /// non-empty list: individual addresses are not checked here and are filtered only when
        /// logging.
        /// </summary>
        private static bool IsValid(EmailNotification notification, out string errors)
        {
            if (notification == null)
            {
                errors = "Notification is empty.";

                return false;
            }

            if (notification.Message == null ||
                string.IsNullOrWhiteSpace(notification.Message.Body))
            {
                errors = "Message is empty.";

                return false;
            }

            if (notification.Sender == null ||
                string.IsNullOrWhiteSpace(notification.Sender.EmailAddress))
            {
                errors = "Sender is empty.";

                return false;
            }

            if (notification.Receivers == null ||
                notification.Receivers.Count == 0)
            {
                errors = "Receivers is empty.";

                return false;
            }

            errors = null;

            return true;
        }

        /// <summary>
        /// Returns false with batch set to null for blank text, a parse exception, or a batch
        /// lacking settings or notifications, and all of these are logged at Info level. Null
        /// entries inside Notifications are left for IsValid to reject.
        /// </summary>
        private static bool TryDeserialize(string message, out EmailNotificationBatch batch)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                _logger.Info("Empty message received on the network.");

                batch = null;

                return false;
            }

            try
            {
                batch = JsonSerializer.DeserializeFromString<EmailNotificationBatch>(message);

                if (batch == null || batch.NotificationSettings == null || batch.Notifications == null)
                {
                    _logger.Info("Incomplete batch message received on the network.");

                    batch = null;

                    return false;
                }

                return true;
            }
            catch (Exception x)
            {
                _logger.InfoFormat("Deserialize message exception: [{0}]", x);

                batch = null;

                return false;
            }
        }
        #endregion Methods
    }
}
