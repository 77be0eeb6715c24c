using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Расширение для <see cref="AsyncOperation"/> и <see cref="AsyncOperationProgress"/>
    /// </summary>
    public class AsyncOperationSchema : IEntity<Guid>
    {
        /// <summary>
        /// ID операции
        /// </summary>
        public virtual Guid Id { get; set; }
        /// <summary>
        /// Создано
        /// </summary>
        public virtual DateTime CreatedBy { get; set; }
        /// <summary>
        /// Операция была запущена
        /// </summary>
        public virtual bool IsStarted { get; set; }
        /// <summary>
        /// Операция завершена
        /// </summary>
        public virtual bool IsFinished { get; set; }
        /// <summary>
        /// Сообщение
        /// </summary>
        public virtual string Message { get; set; }
        /// <summary>
        /// Сообщение в лог
        /// </summary>
        public virtual string MessageToLog { get; set; }
        /// <summary>
        /// Успешна
        /// </summary>
        public virtual bool Success { get; set; }

        /// <summary>
        /// Получить сообщение
        /// </summary>
        /// <returns>Сообщение</returns>
        public virtual string GetMessage()
        {
            // MessageToLog takes precedence over Message, and an empty string counts as absent.
            // The method never returns null.
            if (!string.IsNullOrEmpty(MessageToLog))
                return MessageToLog;
            if (!string.IsNullOrEmpty(Message))
                return Message;
            return string.Empty;
        }

        /// <summary>
        /// The non-generic Id accepts only a Guid. Any other type throws InvalidCastException on
        /// the cast.
        /// </summary>
        object IEntity.Id { get { return Id; } set { Id = (Guid)value; } }
    }
}
