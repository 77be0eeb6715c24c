/*
 * Training exam attempt that adds the ticket used and whether it was passed, and reports its type
 * as TrainingExam.
 */
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class PrepareExamAttemptSchema : AttemptSchema
    {
        public virtual CachedTicketSchema TicketMapped { get; set; }

        public override AttemptType AttemptType => AttemptType.TrainingExam;

        public virtual bool IsPassed
        { 
            get; 
            set;
        }
    }
}
