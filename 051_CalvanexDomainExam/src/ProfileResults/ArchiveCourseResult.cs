using System;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Результат курса, сдаваемого в рамках профиля
    /// </summary>
    public class ArchiveCourseResult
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
        /// Был ли курс сдан
        /// </summary>
        public bool IsPassed { get; set; }

        /// <summary>
        /// Название курса
        /// </summary>
        public string CourseName { get; set; }

        /// <summary>
        /// Количество ошибок
        /// </summary>
        public int MistakesCount { get; set; }

        /// <summary>
        /// Максимальное количество ошибок
        /// </summary>
        public int MaxErrors { get; set; }

        /// <summary>
        /// Количество ошибок удачной попытки экзамена
        /// </summary>
        public int AttemptErrorsCount { get; set; }

        /// <summary>
        /// Идентификатор попытки МТ результата
        /// </summary>
        public Guid? AttemptId { get; set; }

        /// <summary>
        /// Номер билета
        /// </summary>
        public int TicketNumber { get; set; }

        /// <summary>
        /// Статус прокторинга
        /// </summary>
        public bool? ProctoringStatus { get; set; }

        /// <summary>
        /// Прокторинг оценка
        /// </summary>
        public int? ProctoringScore { get; set; }

        /// <summary>
        /// Прокторинг: Ссылка на отчет
        /// </summary>
        public string ProctoringReportLink { get; set; }

        /// <summary>
        /// Прокторинг: метрики
        /// </summary>
        public string ProctoringMetrics { get; set; }
    }
}
