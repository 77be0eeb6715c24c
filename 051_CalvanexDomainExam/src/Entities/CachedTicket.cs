using System;
using Calvanex.Domain.Exam.I18N;

namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// Класс представляет кешированный билет определенного курса
    /// </summary>
    public class CachedTicket
    {
        public virtual int Id { get; set; }

        /// <summary>
        /// Номер билета
        /// </summary>
        public virtual int Number { get; set; }

        /// <summary>
        /// Уникальный идентификатор билета, является первичным ключом из системы CalvanexTestDesigner
        /// </summary>
        public virtual Guid UniqueId { get; set; }

        /// <summary>
        /// Количество загружаемых вопросов из билета
        /// </summary>
        public virtual int QuestionsCount { get; set; }

        /// <summary>
        /// Название билета
        /// </summary>
        public virtual string Name
        {
            // Built on every read from the localized format resource and Number. It has no setter,
            // so it is never stored or assigned.
            get { return string.Format(EntityStrings.TicketNumberFormat, Number); }
        }
    }
}
