using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.EventStore
{
    /// <summary>
    /// Обеспечивает потребление событий из EventStore.
    /// Каждое событие помечается как "обработанное" следующим запросом.
    /// При этом процесс потребления является надежным - при неудачной обработке события, оно будет предоставлено снова.
    /// </summary>
    public interface IEventStoreConsumer
    {
        /// <summary>
        /// Subscribe binds an identity to a journal. Consume and Commit take no identity, so they
        /// act on what this instance subscribed to.
        /// </summary>
        void Subscribe(string identity, string journal);

        /// <summary>
        /// Потребление батча событий.
        /// </summary>
        /// <param name="batchSize"> Размер батча. </param>
        /// <remarks>
        /// Последнее событие из батча следует рассматривать как "обработанное" следующим запросом.
        /// However, the store does not wait for explicit confirmation that the previous batch was processed to provide the next batch.
        /// </remarks>
        List<EsEvent> Consume(int batchSize);

        /// <summary>
        /// Commits a single event. Under the next-request rule above, an event that is never
        /// acknowledged may be delivered again.
        /// </summary>
        void Commit(EsEvent @event);
    }
}
