using System;

namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// Abstract with a protected constructor, so only subclasses can be created. Seq is separate
    /// from the database Id, and CreatedBy holds a timestamp.
    /// </summary>
    public abstract class Event
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// Содержимое события
        /// </summary>
        public virtual string Content { get; set; }
        /// <summary>
        /// Номер события
        /// </summary>
        public virtual long Seq { get; set; }
        /// <summary>
        /// Дата и время записи
        /// </summary>
        public virtual DateTime CreatedBy { get; set; }
        /// <summary>
        /// Идентификатор журнала
        /// </summary>
        public virtual string Journal { get; set; }

        protected Event() { }
    }
}
