using System;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Результат доп. события, сдаваемого в рамках профиля
    /// </summary>
    public class EventResult
    {
        /// <summary>
        /// Название события
        /// </summary>
        public string AdditionalEventName { get; set; }

        /// <summary>
        /// Идентификатор события
        /// </summary>
        public int AdditionalEventId { get; set; }

        /// <summary>
        /// Идентификатор профиля
        /// </summary>
        public int ProfileId { get; set; }

        /// <summary>
        /// Идентификатор сотрудника
        /// </summary>
        public Guid EmployeeId { get; set; }

        /// <summary>
        /// Дата регистрации события
        /// </summary>
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// Было ли сдано событие
        /// </summary>
        public bool IsPassed { get; set; }
    }
}
