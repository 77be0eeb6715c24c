/*
 * Builds queued event records: Create stamps the time, takes the next sequence number and packs
 * the event type with the JSON payload into Content.
 */
using System;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Очередь событий
    /// </summary>
    public class EventSchema : Entities.Event, IEntity<int>
    {
        /// <summary>
        /// Создать событие
        /// </summary>
        /// <param name="type">Тип события</param>
        /// <param name="entity">Данные</param>
        /// <param name="journal">Класс журнала</param>
        /// <returns>Событие</returns>
        public static EventSchema Create<T>(EventType type, T entity, string journal = null)
        {
            // Seq starts at 1 unless EventQueueSequence.Init ran first; Content is the numeric
            // type, then the literal separator text, then the JSON.
            return new EventSchema
                {
                    CreatedBy = DateTime.Now,
                    Seq = EventQueueSequence.Increment(),
                    Content = String.Format("{0}event-type-separator{1}", (int)type, JsonSerializer.SerializeToString(entity)),
                    Journal = journal
                };
        }

        object IEntity.Id { get { return Id; } set { Id = (int)value; } }
    }
}
