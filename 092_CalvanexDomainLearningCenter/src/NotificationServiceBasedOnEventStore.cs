/*
 * Does not send mail itself. It publishes the notifications as events into an event store, one
 * event per chunk, and each batch carries the same SMTP settings.
 */
using Rendarel.Notifications.Email.Contracts;
using Calvanex.Domain.Catalogue.OrmLite.EventStore;
using JALNOTIX.Core.Extensions;
using ServiceStack.OrmLite;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Calvanex.Domain.LearningCenter {
	public class NotificationServiceBasedOnEventStore : INotificationService 	{
		private readonly IDbConnectionFactory _eventStoreDbConnectionFactory;

		public NotificationServiceBasedOnEventStore(IDbConnectionFactory eventStoreDbConnectionFactory) {
			_eventStoreDbConnectionFactory = eventStoreDbConnectionFactory;
		}
		public void Send(EmailNotificationSmtpSettings notificationSettings, ICollection<EmailNotification> notifications) {
			/*
				Отправляем нотификации чанками по 10 сообщений. Если в одном чанке большое количество
				сообщений, то обработчик почтовых нотификаций не успевает отправить все письма в течении таймаута HTTP запроса
			*/
			const int CHUNK_SIZE = 10; 
			// One connection serves every chunk and is disposed when all have been produced, or
			// when producing one throws.
			using (IDbConnection conn = _eventStoreDbConnectionFactory.OpenDbConnection()) {
				var manualEventStoreProducer = new DefaultManualEventStoreProducer(new DefaultEventStoreProducer(conn));
				var chunkNotifications = notifications.ChunkBy(CHUNK_SIZE);
				foreach (IEnumerable<EmailNotification> notificationsChunk in chunkNotifications) {
					// ToList materializes the chunk before it is stored in the batch.
					EmailNotificationBatch notificationBatch = new EmailNotificationBatch {
						NotificationSettings = notificationSettings,
						Notifications = notificationsChunk.ToList()
					};
					// The event type and stream name are fixed, so every batch from every call
					// lands in the same journal stream.
					manualEventStoreProducer.Produce(JALNOTIX.Core.EventType.NotificationEmailBatchScheduled, "calvanex-enterprise-monolit-app-journal", notificationBatch);
				}
			}
		}
	}
}
