using System;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Результат курса, сдаваемого в рамках профиля.
    /// </summary>
    public class CourseResult
    {
        /// <summary>
        /// Идентификатор курса
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Дата сдачи профиля, если был сдан
        /// </summary>
        public DateTime? DatePassed { get; set; }

        /// <summary>
        /// Дата последней попытки сдать курс в рамках профиля.
        /// </summary>
        public DateTime? LastFinishedDate { get; set; }

        /// <summary>
        /// Название курса
        /// </summary>
        public string CourseName { get; set; }
    }
}
