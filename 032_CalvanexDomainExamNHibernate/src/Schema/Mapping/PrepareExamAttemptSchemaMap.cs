/*
 * Maps training exam attempts as a subclass with a pass flag and a ticket reference cascaded on
 * save.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class PrepareExamAttemptSchemaMap : SubclassMap<PrepareExamAttemptSchema>
    {
        public PrepareExamAttemptSchemaMap()
        {
            DiscriminatorValue((int)AttemptType.TrainingExam);
            Map(a => a.IsPassed);
            References(a => a.TicketMapped,
                        "TicketId").Cascade.SaveUpdate();
        }
    }
}
