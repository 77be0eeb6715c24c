namespace Calvanex.Domain.Exam.Attempts {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Результаты проверки знаний
    /// </summary>
    public class AttemptsFilter {
        /// <summary>
        /// Тип попытки
        /// </summary>
        public AttemptType[] AttemptTypes { get; set; }
        
        /// <summary>
        /// Three-state, like Passed below. Null is a separate value from false.
        /// </summary>
        public virtual bool? IsFinished { get; set; }

        /// <summary>
        /// Фильтрация по имени сотрудника
        /// </summary>
        public string EmployeeFullName { get; set; }

        /// <summary>
        /// Филтрация по кадровому номеру
        /// </summary>
        public string EmployeeNumber { get; set; }

        /// <summary>
        /// Фильтрация по компании
        /// </summary>
        public string EmployeeCompany { get; set; }
        public string EmployeePlacement { get; set; }

        /// <summary>
        /// Employee ids come as an array. Group, profile and study flow ids come as collections.
        /// </summary>
        public Guid[] EmployeeIds { get; set; }

        public ICollection<int> GroupIds { get; set; }

        /// <summary>
        /// Start and finish each have optional lower and upper bounds. Either bound may stay null.
        /// </summary>
        public DateTime? StartDateBegin { get; set; }

        public DateTime? StartDateEnd { get; set; }

        public DateTime? FinsishDateBegin { get; set; }

        public DateTime? FinsishDateEnd { get; set; }

        /// <summary>
        /// Имя материала (поиск по вхождению)
        /// </summary>
        public string MaterialFullName { get; set; }

        public string SelectedLetters { get; set; }

        public string FullName { get; set; }

        public bool? Passed { get; set; }

        /// <summary>
        /// Номер протокола(поиск по вхождению)
        /// </summary>
        public string LastProtocolNumber { get; set; }

        /// <summary>
        /// Фильтр по реестровому номеру
        /// </summary>
        public string RegistryNumber { get; set; }

        /// <summary>
        /// Признак того что в выборку должны попасть только записи без реестрового номера
        /// </summary>
        public bool WithoutRegistryNumber { get; set; }

        /// <summary>
        /// Фильтрация по Снилс
        /// </summary>
		public string Snils { get; set; }

        public ICollection<Guid> StudyFlowIds { get; set; }
	    
        public ICollection<int> ProfileIds { get; set; }

        /// <summary>
        /// Proctoring status comes as text here. ExtendedAttemptFilter also carries the
        /// ProctoringStatusType flags.
        /// </summary>
        public string ProctoringStatus { get; set; }

        /// <summary>
        /// Course ids are nullable Guids, so the collection can hold a null entry.
        /// </summary>
        public ICollection<Guid?> CourseIds { get; set; }

        /// <summary>
        /// Contains is 0, so a new filter matches companies by Contains unless set otherwise.
        /// </summary>
        public CompanyFilterType CompanyFilterType { get; set; }

        /// <summary>
        /// Признак того что в выборку должны попасть только записи без номера протокола
        /// </summary>
        public bool WithoutProtocolNumber { get; set; }

        public int? TicketNumber { get; set; }

        /// <summary>
        /// Статус попытки
        /// </summary>
        public StatusType Status { get; set; }
    }
}
