/*
 * Registers preliminary exam attempts under the numeric value of AttemptType.PreliminaryExam, with
 * no extra columns.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class PreliminaryExamAttemptSchemaMap : SubclassMap<PreliminaryExamAttemptSchema>
    {
        public PreliminaryExamAttemptSchemaMap()
        {
            DiscriminatorValue((int)AttemptType.PreliminaryExam);
        }
    }
}
