/*
 * Sends email notifications over a NetMQ push socket as UTF-8 JSON batches. Send splits
 * notifications into batches of at most ten, all carrying the same SMTP settings.
 * SendDeserializedEmailNotificationBatch forwards bytes the caller has already encoded. Every send
 * goes out as a one-frame message under one static lock.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using NetMQ;
using NetMQ.Sockets;
using ServiceStack.Text;
using Rendarel.Notifications.Email.Contracts;

namespace Rendarel.Notifications.Email.NetMq {
    public class NotificationServiceBasedOnNetMq : INotificationService {
        private readonly PushSocket _socket;

        /// <summary>
        /// Static, so all instances share it, even when they wrap different sockets.
        /// </summary>
        private static readonly object _lock = new object();

        public NotificationServiceBasedOnNetMq(PushSocket socket) {
            _socket = socket;
        }

        /// <summary>
        /// Example: 23 notifications go out as batches of 10, 10 and 3. An empty array sends
        /// nothing.
        /// </summary>
        public void Send(EmailNotificationSmtpSettings notificationSettings, params EmailNotification[] notifications) {
            var notificationsQueue = new Queue<EmailNotification>(notifications);

            // The lock is held for the whole loop, so one call's batches are not interleaved with
            // sends from other calls.
            lock (_lock) {
                while (notificationsQueue.Count > 0) {
                    var batch = new EmailNotificationBatch {
                        NotificationSettings = notificationSettings,
                        Notifications = new Collection<EmailNotification>()
                    };

                    for (int j = 0; j < 10 && notificationsQueue.Count != 0; j++) {
                        batch.Notifications.Add(notificationsQueue.Dequeue());
                    }

                    var frame = new NetMQFrame(Encoding.UTF8.GetBytes(JsonSerializer.SerializeToString(batch)));

                    NetMQMessage message = new NetMQMessage(4);
                    message.Append(frame);

                    _socket.SendMultipartMessage(message);
                }
            }
        }

        /// <summary>
        /// The caller's bytes are framed unchanged. The message is built outside the lock, so only
        /// the send itself is serialized.
        /// </summary>
        public void SendDeserializedEmailNotificationBatch(byte[] batch) {
            var frame = new NetMQFrame(batch);

            var message = new NetMQMessage(4);
            message.Append(frame);

            lock (_lock) {
                _socket.SendMultipartMessage(message);
            }
        }
    }
}
