using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Событие, не обработанное по какой-то причине
    /// </summary>
    public class UnhandledEventSchema : Entities.UnhandledEvent, IEntity<int>
    {
        object IEntity.Id { get { return Id; } set { Id = (int)value; } }

        /// <summary>
        /// Создать новый экземпляр <see cref="UnhandledEventSchema"/>
        /// </summary>
        /// <param name="content">Сериализованное событие</param>
        /// <param name="exception">Информация об ошибке</param>
        public static UnhandledEventSchema Create(string content, string exception)
        {
            // CreatedBy is local time, not UTC. Id is not assigned here.
            return new UnhandledEventSchema
            {
                Content = content,
                CreatedBy = DateTime.Now,
                Exception = exception
            };
        }
    }
}
