namespace Calvanex.Domain.Exam.Entities.Pseudo {
    using System;
    using System.Collections.Generic;
    using Attempts;

    /// <summary>
    /// TEntity is limited to Attempt types, so Attempt keeps its concrete type for the caller.
    /// </summary>
    public class AttemptFinalizationResult<TEntity> where TEntity : Attempt {
        public bool AlreadyFinalized { get; set; }

        public Guid ConcreteEmployeeId { get; set; }

        public TEntity Attempt { get; set; }
    }

    /// <summary>
    /// Regular and preliminary passes are kept in separate members, so one kind never overwrites
    /// the other.
    /// </summary>
    public class ExamPassedMaterials {
        public ICollection<Guid> PassedMaterials { get; set; }

        public ICollection<Guid> PreliminaryPassedMaterials { get; set; }

        /// <summary>
        /// Both maps go from one Guid to another. A key can appear only once per map.
        /// </summary>
        public IDictionary<Guid, Guid> PassedAttempts { get; set; }

        public IDictionary<Guid, Guid> PreliminaryPassedAttempts { get; set; }

        public ICollection<string> AllPassedCoursesCodes { get; set; }
    }

    /// <summary>
    /// Flat data for one protocol. It holds both Attempt and AttemptId, and nothing in this class
    /// keeps the two in step.
    /// </summary>
    public class ProtocolData {
        public virtual Guid AttemptId { get; set; }

        public virtual Attempt Attempt { get; set; }

        public virtual DateTime AttemptStartTime { get; set; }

        /// <summary>
        /// Nullable, unlike AttemptStartTime, so an attempt that has not finished can leave it
        /// empty.
        /// </summary>
        public virtual DateTime? AttemptFinishTime { get; set; }

        public virtual string AttemptResponsibleFullName { get; set; }

        public virtual string CourseName { get; set; }

        public virtual int CourseTicketNumber { get; set; }

        public virtual bool IsFinished { get; set; }

        /// <expand target="CachedEmployee">
        /// Сдал или нет
        /// </expand>
        public virtual bool IsPassed { get; set; }

        /// <expand target="CachedEmployee">
        /// ФИО "Иванов Иван Иванович"
        /// </expand>
        public virtual string EmployeeFullName { get; set; }

        /// <expand target="CachedEmployee">
        /// ФИО "Иван"
        /// </expand>
        public virtual string EmployeeName { get; set; }

        /// <expand target="CachedEmployee">
        /// ФИО "Иванов"
        /// </expand>
        public virtual string EmployeeSurname { get; set; }

        /// <expand target="CachedEmployee">
        /// ФИО "Иванович"
        /// </expand>
        public virtual string EmployeeThirdName { get; set; }

        /// <expand target="CachedEmployee">
        /// Таб. номер
        /// </expand>
        public virtual string EmployeeNumber { get; set; }

        /// <expand target="CachedEmployee">
        /// Компания
        /// </expand>
        public virtual string EmployeeCompany { get; set; }

        /// <expand target="AttemptTest">
        /// ИНН компании
        /// </expand>
        public virtual string CompanyInn { get; set; }

        /// <expand target="CachedEmployee">
        /// Должность
        /// </expand>
        public virtual string EmployeePosition { get; set; }

        /// <expand target="CachedEmployee">
        /// СНИЛС
        /// </expand>
        public virtual string EmployeeSnils { get; set; }

        /// <expand target="CachedEmployee">
        /// Гражданство
        /// </expand>
        public virtual string EmployeeCitizenship { get; set; }

        /// <expand target="CachedEmployee">
        /// Идентификационный номер
        /// </expand>
        public virtual string EmployeeIdentificationNumber { get; set; }

        /// <expand target="AttemptTest">
        /// Количество допустимых ошибок
        /// </expand>
        public virtual int AllowedMistakesCount { get; set; }

        /// <expand target="AttemptTest">
        /// Количество ошибок
        /// </expand>
        public virtual int MistakesCount { get; set; }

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
        /// Признак опроса
        /// </summary>
        public virtual bool? IsQuestionnaire { get; set; }

        /// <expand target="UserAnswer">
        /// Результаты билетов
        /// </expand>
        public IEnumerable<AttemptQuestionTask> TicketAnswers { get; set; }

        /// <summary>
        /// Ссылки на фотофиксацию
        /// </summary>
        public ICollection<PhotoResult> ExamPhotoFixationUrl { get; set; }

        /// <summary>
        /// Nullable, unlike the reason on ExamAttempt, so a protocol can carry no reason.
        /// </summary>
        public virtual KnowledgeControlReason? KnowledgeControlReason { get; set; }

    }

    /// <summary>
    /// FinishTime is not nullable here, unlike AttemptFinishTime in ProtocolData. An unfinished
    /// attempt still carries a value, which is DateTime.MinValue if it is never set.
    /// </summary>
    public class AttemptResult {
        public virtual Guid AttemptId { get; set; }

        public virtual AttemptType AttemptType { get; set; }

        public virtual int? TicketNumber { get; set; }

        public virtual string MaterialFullName { get; set; }

        public virtual string GroupName { get; set; }

        public virtual string EmployeeCompany { get; set; }

        public virtual string Status { get; set; }

        public virtual DateTime StartTime { get; set; }

        public virtual DateTime FinishTime { get; set; }

        /// <summary>
        /// Список экзаменационных областей их экзаменуемого назначени
        /// </summary>
        public virtual ICollection<string> ExamAreas { get; set; }

        public virtual string LastProtocolNumber { get; set; }

        public virtual string RegistryNumber { get; set; }

        public string StudyFlows { get; set; }

        /// <summary>
        /// Статус анализа прокторинга
        /// </summary>
        public bool? ProctoringStatus { get; set; }

        /// <summary>
        /// Оценка прокторинга
        /// </summary>
        public int? ProctoringScore { get; set; }

        /// <summary>
        /// Ссылка на отчёт
        /// </summary>
        public string ProctoringReportLink { get; set; }

        /// <summary>
        /// Ссылки на фотофиксацию
        /// </summary>
        public virtual ICollection<PhotoResult> ExamPhotoFixationUrl { get; set; }

        /// <summary>
        /// Количество ошибок
        /// </summary>
        public int MistakesCount { get; set; }

        /// <summary>
        /// IsPassed is nullable while IsFinished is not, so a finished flag can exist without a
        /// pass decision.
        /// </summary>
        public bool? IsPassed { get; set; }

        public bool IsFinished { get; set; }

        /// <summary>
        /// Тип статуса проктоинговой оценки
        /// </summary>
        public ProctoringStatusType ProctoringStatusType { get; set; }

    }

    /// <summary>
    /// The output of IExamAssessor.Assess. DefaultExamAssessor fills both fields from the attempt's
    /// tasks.
    /// </summary>
    public class ExamResult
    {
        public int ErrorsCount { get; set; }

        public bool IsPassed { get; set; }
    }

    /// <summary>
    /// Both identity fields are nullable, so a result can report IsAuthorized without naming an
    /// employee.
    /// </summary>
    public class SimpleAuthResult
    {
        public Guid? ConcreteEmployeeId { get; set; }
        public bool? IsAnonymous { get; set; }
        public bool IsAuthorized { get; set; }
        public string EmployeeFullName { get; set; }
    }

    public class TaskNavigationResult {
        public virtual bool NavigationAllowed { get; set; }

        /// <summary>
        /// Both second counts are nullable, so a ticket can carry no time values at all, as with
        /// NoLimit.
        /// </summary>
        public virtual int? TotalSeconds { get; set; }

        public virtual int? RemainingSeconds { get; set; }

        public virtual int TicketNumber { get; set; }

        public virtual int QuestionsCount { get; set; }

        /// <summary>
        /// The default value 0 matches no ExamTimeLimit member, because that enum starts at 1.
        /// </summary>
        public virtual ExamTimeLimit ExamTimeMode { get; set; }

        public virtual TaskNavigationState NavigationState { get; set; }

        public virtual CachedQuestion Question { get; set; }

        public virtual int? QuestionNumber { get; set; }

        /// <summary>
        /// Ids of the chosen answers, as ints, like GivenAnswersInfo.Ids.
        /// </summary>
        public virtual int[] GivenAnswers { get; set; }
    }

    public class TicketInfo {
        public virtual TicketInfoTask[] Tasks { get; set; }
    }

    /// <summary>
    /// Links a task's int id to the question Guid it shows and to its Number within the ticket.
    /// </summary>
    public class TicketInfoTask {
        public virtual bool IsComplete { get; set; }

        public virtual int TaskId { get; set; }

        public virtual Guid QuestionId { get; set; }

        public virtual int Number { get; set; }
    }

}
