/*
 * Declares two data shapes. The first is an exam attempt row widened with related group, course,
 * employee and ticket schemas plus a user material category. The second is a parameter set holding
 * a date range and course ids. The attempt shape also derives the share of correct answers from
 * its task and mistake counts.
 */
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class ExtendedExamAttemptSchema
    {
        public Guid Id { get; set; }
        public KnowledgeControlReason KnowledgeControlReason { get; set; }
        public AttemptType AttemptType { get; set; }
        public string ExamAreas { get; set; }
        public CachedTicketSchema Ticket { get; set; }
        public bool IsPassed { get; set; }

        public CachedGroupSchema Group { get; set; }
        public CachedCourseSchema Test { get; set; }
        public CachedEmployeeSchema Employee { get; set; }
        public Guid ConcreteEmployeeId { get; set; }
        public int TasksCount { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsFinished { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? FinishTime { get; set; }
        public int? MistakesCount { get; set; }
        public string LastProtocolNumber { get; set; }
        public string RegistryNumber { get; set; }
        public bool? ProctoringStatus { get; set; }
        public int? ProctoringScore { get; set; }
        public string ProctoringReportLink { get; set; }
        public string ExamPhotoFixationUrl { get; set; }
        public AttemptSettings Settings { get; set; }
        /// <summary>
        /// Uses nullable float arithmetic, so 20 tasks with 3 mistakes gives (20 - 3) / 20 * 100 =
        /// 85, and a null MistakesCount makes the result null.
        /// </summary>
        public float? RightAnswersPercent => (((float?)(TasksCount - MistakesCount)) / TasksCount * 100);
        public string UserMaterialCategory { get; set; }
    }

    /// <summary>
    /// Bundles a date range with a set of course ids as one query argument.
    /// </summary>
    public class ExamAttemptSchemaWithUserMaterialCategoryRepositoryParams
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public ICollection<int> CourseIds { get; set; }
    }
}
