using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Полная запись о сдаче профиля: информация о профиле, результаты курсов, дополнительные события
    /// </summary>
    public class ArchiveProfileResultInfo
    {
        /// <summary>
        /// ID сотрудника
        /// </summary>
        public Guid EmployeeId { get; set; }

        /// <summary>
        /// ФИО сотрудника
        /// </summary>
        public string EmployeeFullName { get; set; }

        /// <summary>
        /// Имя сотрудника
        /// </summary>
        public string EmployeeName { get; set; }

        /// <summary>
        /// Фамилия сотрудника
        /// </summary>
        public string EmployeeSurname { get; set; }

        /// <summary>
        /// Отчество сотрудника
        /// </summary>
        public string EmployeeThirdName { get; set; }

        /// <summary>
        /// Название профиля
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Вид профиля
        /// </summary>
        public ProfileExamType ExamType { get; set; }

        /// <summary>
        /// Название компании
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// ИНН компании
        /// </summary>
        public string CompanyInn { get; set; }

        /// <summary>
        /// Должность
        /// </summary>
        public string AppointmentNames { get; set; }

        /// <summary>
        /// Список должностей, соответствующих сотруднику
        /// </summary>
        public ICollection<CachedEmployeePosition> EmployeePositions { get; set; }

        /// <summary>
        /// Курсы, сдаваемые в рамках профиля
        /// </summary>
        public IEnumerable<ArchiveCourseResult> Courses { get; set; }

        /// <summary>
        /// Дополнительные события, сдаваемые в рамках профиля
        /// </summary>
        public IEnumerable<EventResult> Events { get; set; }

        /// <summary>
        /// Снилс сотрудника
        /// </summary>
        public string EmployeeSnils { get; set; }

        /// <summary>
        /// Гражданство сотрудника
        /// </summary>
        public string EmployeeCitizenship { get; set; }

        /// <summary>
        /// Идентификационный номер сотрудника
        /// </summary>
        public string EmployeeIdentificationNumber { get; set; }

        /// <summary>
        /// Дата сдачи курсов в рамках профиля
        /// </summary>
        public DateTime? DatePassed { get; set; }

        /// <summary>
        /// Дата предыдущей сдачи курсов профиля
        /// </summary>
        public DateTime? PreviousDate { get; set; }

        /// <summary>
        /// Дата начала сдачи профиля (Могут быть разные даты старта у разных курсов, собираем минимальную)
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Дата окончания последней сдачи профиля (Могут быть разные даты финиша у разных курсов, собираем максимальную)
        /// </summary>
        public DateTime? FinishTime { get; set; }
        
        /// <summary>
        /// Не одобрен прокторингом
        /// </summary>
        public bool? NotApprovedByProctoring { get; set; }

        /// <summary>
        /// Количество ошибок в каждой попытке
        /// </summary>
        public string AttemptsScores { get; set; }

        /// <summary>
        /// Номер протокола
        /// </summary>
        public string ProtocolNumber { get; set; }
        
        /// <summary>
        /// Путь к протоколу
        /// </summary>
        public string ProtocolPath { get; set; }

        /// <summary>
        /// Результат сдачи профиля
        /// </summary>
        public bool? Passed { get; set; }
        
        /// <summary>
        /// Причина зачета или провала
        /// </summary>
        public KnowledgeControlReason? KnowledgeControlReason { get; set; }
    }
}
