/*
 * Final exam attempt record built on the training exam attempt. It adds the responsible person,
 * the reason for knowledge control, the exam areas text and the proctoring results, and it reports
 * its type as Exam. Two read-only texts are derived for display: the reason name taken from the
 * I18N resources and the ticket number. A static comparer counts two attempts as duplicates when
 * they share the same employee data, test code and reason, and it can be used anywhere an
 * IEqualityComparer is accepted, such as Distinct.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;
using KnowledgeControlReasonResource = Calvanex.I18N.Domain.KnowledgeControlReason;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class ExamAttemptSchema : PrepareExamAttemptSchema, IExamAttempt
    {
        public virtual CachedExamResponsibleSchema ResponsiblePersoneMapped { get; set; }
        
        public virtual KnowledgeControlReason KnowledgeControlReason { get; set; }

        public override AttemptType AttemptType => AttemptType.Exam;
        public virtual string ExamAreas { get; set; }
        public virtual bool? ProctoringStatus { get; set; }

        public virtual int? ProctoringScore { get; set; }

        public virtual string ProctoringReportLink { get; set; }
        
        public virtual string ProctoringMetrics { get; set; }

        public virtual string ExamPhotoFixationUrl { get; set; }
        
        public virtual bool HasStartTimeBeenChangedViaProctoring { get; set; }

        public virtual string KnowledgeControlReasonAlternateName
        {
            get
            {
                var displayText = string.Empty;
                // Each reason has its own text, and any other reason (Unknown) returns an empty
                // string.
                switch (KnowledgeControlReason)
                {
                    case KnowledgeControlReason.Primary:
                        displayText = KnowledgeControlReasonResource.PrimaryAlternateName; break;
                    case KnowledgeControlReason.Scheduled:
                        displayText = KnowledgeControlReasonResource.ScheduledAlternateName; break;
                    case KnowledgeControlReason.Unscheduled:
                        displayText = KnowledgeControlReasonResource.UnscheduledAlternateName; break;
                    case KnowledgeControlReason.Periodical:
                        displayText = KnowledgeControlReasonResource.PeriodicalAlternateName; break;
                }
                return displayText;
            }
        }

        public virtual string TicketNumber
        {
            // Returns an empty string when there is no ticket or its number is 0; ticket 12 gives
            // "12".
            get { return TicketMapped != null && TicketMapped.Number != default(int) ? TicketMapped.Number.ToString() : string.Empty; }
        }

        /// <summary>
        /// A single shared instance, created once for the type.
        /// </summary>
        public static IEqualityComparer<ExamAttemptSchema> UniqueEmployeeComparer { get; } = new ExamAttemptSchemaEqualityComparer();

        private sealed class ExamAttemptSchemaEqualityComparer : IEqualityComparer<ExamAttemptSchema>
        {
            public bool Equals(ExamAttemptSchema x, ExamAttemptSchema y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // Both objects must have the same runtime type, so an Exam attempt and a
                // PreliminaryExam attempt never match, even with identical data.
                if (x.GetType() != y.GetType()) return false;
                // Both attempts need Employee and Test set, because their members are read without
                // null checks; the employees are compared by their ToString text.
                return x.ConcreteEmployeeId.Equals(y.ConcreteEmployeeId) && string.Equals(Convert.ToString(x.Employee), Convert.ToString(y.Employee)) && string.Equals(x.Test.Code, y.Test.Code) && string.Equals(x.Employee.Positions, y.Employee.Positions) && x.KnowledgeControlReason  == y.KnowledgeControlReason && string.Equals(x.Employee.Number, y.Employee.Number);
            }

            /// <summary>
            /// Folds in every field that Equals compares, so attempts that are equal produce the
            /// same hash.
            /// </summary>
            public int GetHashCode(ExamAttemptSchema obj)
            {
                // Each step computes hash * 397 XOR the next field, and overflow wraps instead of
                // throwing; for example, 1 followed by 2 gives 397 ^ 2 = 399.
                unchecked
                {
                    var hashCode = obj.ConcreteEmployeeId.GetHashCode();
                    hashCode = (hashCode*397) ^ (Convert.ToString(obj.Employee).GetHashCode());
                    hashCode = (hashCode*397) ^ (obj.Employee.Positions != null ? obj.Employee.Positions.GetHashCode() : 0);
                    hashCode = (hashCode*397) ^ (obj.Test.Code != null ? obj.Test.Code.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ ((int)obj.KnowledgeControlReason);
                    hashCode = (hashCode*397) ^ (obj.Employee.Number != null ? obj.Employee.Number.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }

    }
}
