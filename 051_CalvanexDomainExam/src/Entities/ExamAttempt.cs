namespace Calvanex.Domain.Exam.Entities {
    using System;
    using System.Collections.Generic;
    using Calvanex.Domain.Common.Questions;
    using Entities.Pseudo;
    using Attempts;

    /// <summary>
    /// Запись о проверке знаний
    /// </summary>
    public abstract class ExamAttempt : PrepareExamAttempt, IAttempt {
        /// <summary>
        /// Can be changed after creation, unlike the employee id and full name below, which only
        /// this class or a derived one can set.
        /// </summary>
        public virtual KnowledgeControlReason KnowledgeControlReason { get; set; }
        /// <summary>
        /// Only this class or a derived one can set these, so outside code cannot move an attempt
        /// to another employee.
        /// </summary>
        public Guid ConcreteEmployeeId { get; protected set; }
        public string EmployeeFullName { get; protected set; }
        /// <summary>
        /// Статус анализа (соответствует проведенному экзамену)
        /// </summary>
        public virtual bool? ProctoringStatus { get; set; }
        /// <summary>
        /// Оценка (процент правильных ответов прокторинга)
        /// </summary>
        public virtual int? ProctoringScore { get; set; }
        /// <summary>
        /// Ссылка на отчет 
        /// </summary>
        public virtual string ProctoringReportLink { get; set; }
        /// <summary>
        /// Метрики прокторинга
        /// </summary>
        public virtual string ProctoringMetrics { get; set; }
        /// <summary>
        /// Ссылка на Фотофиксацию
        /// </summary>
        public virtual string ExamPhotoFixationUrl { get; set; }

        /// <summary>
        /// Each derived type supplies the responsible person, exam areas, registry numbers and
        /// positions.
        /// </summary>
        public abstract CachedExamResponsible ResponsiblePersone { get; }

        public abstract ICollection<string> ExamAreas { get; }

        public abstract ICollection<string> RegistryNumbers { get; }

        public abstract ICollection<CachedEmployeePosition> EmployeePositions { get; }

        /// <summary>
        /// An ExamAttempt exists only as an instance of a derived type.
        /// </summary>
        protected ExamAttempt() {
        }
    }
}
