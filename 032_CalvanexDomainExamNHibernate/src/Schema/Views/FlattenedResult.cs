/*
 * Read model for one row of the FlattenedResults view, keyed by the attempt's Guid. Each row is an
 * attempt joined with its employee, course or profile, ticket, companies, group, placement and
 * study flows, and the row is flattened into plain values for listing and filtering.
 */
using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Views
{
    public class FlattenedResult: IEntity<Guid>
    {
        public virtual Guid Id { get; set; }
        public virtual string MaterialFullName { get; set; }
        /// <summary>
        /// Null when the attempt has no ticket, because the view left-joins tickets.
        /// </summary>
        public virtual int? TicketNumber { get; set; }
        public virtual AttemptType AttemptType { get; set; }
        public virtual string LastProtocolNumber { get; set; }
        public virtual string RegistryNumber { get; set; }
        public virtual string Snils { get; set; }
        public virtual bool IsPassed { get; set; }
        public virtual bool IsFinished { get; set; }
        public virtual string GroupName { get; set; }
        public virtual DateTime StartTime { get; set; }
        public virtual DateTime? FinishTime { get; set; }
        /// <summary>
        /// Reads the same ConcreteEmployeeId column as EmployeeId, but as text.
        /// </summary>
        public virtual string EmployeeIdAsString { get; set; }
        public virtual Guid EmployeeId { get; set; }
        public virtual string EmployeeNumber { get; set; }
        public virtual string EmployeeFullName { get; set; }
        public virtual string EmployeeCompanyName { get; set; }
        public virtual string EmployeeMainCompanyName { get; set; }
        public virtual string EmployeePlacementName { get; set; }
        /// <summary>
        /// The full name followed by the company name in parentheses, or the bare name when there
        /// is no company.
        /// </summary>
        public virtual string EmployeeFullNameAndCompany {get; set;}
        public virtual string ExamAreas { get; set; }
        /// <summary>
        /// Study flow names joined with ", "; null when the employee has no study flows.
        /// </summary>
        public virtual string StudyFlows { get; set; }
        /// <summary>
        /// Null when the attempt has no profile result, since the view left-joins profile results.
        /// </summary>
        public virtual int? ConcreteProfileId { get; set; }
        public virtual bool? ProctoringStatus { get; set; }
        /// <summary>
        /// True only when the attempt type code is 5, as computed by the view.
        /// </summary>
        public virtual bool PreliminaryExamStatus { get; set; }
        /// <summary>
        /// WARNING: FOREIGN KEY!
        /// </summary>
        public virtual CachedProfileSchema CachedProfile { get; set; }
        /// <summary>
        /// The course's unique id; null when the attempt has no course.
        /// </summary>
        public virtual Guid? CourseId { get; set; }

        /// <summary>
        /// Ссылка на папку в облаке с снимками - фиксациями факта прохождения экзамена
        /// </summary>
        public virtual string ExamPhotoFixationUrl { get; set; }

        /// <summary>
        /// Тут переносится локальная айдишка сотрудника в случае дедубликации.
        /// </summary>
        public virtual int CachedEmployeeId { get; set; }

        #region IEntity

        object IEntity.Id
        {
            get { return Id; }
            set { Id = (Guid)value; }
        }
        #endregion IEntity
    }
}
