/*
 * Maps the preparation attempt as a subclass of the attempt mapping, stored in the Attempts table
 * and chosen when AttemptType is 4.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class PrepareOnCourseAttemptSchemaMap : SubclassMap<PrepareOnCourseAttemptSchema>
    {
        public PrepareOnCourseAttemptSchemaMap()
        {
            DiscriminatorValue(4);

            // Left nullable because rows of other attempt types share these columns.
            Map(a => a.QuestionsFromTopicPercent);
            Map(a => a.AllowedMistakesPercent);

            // Uses the PrepareAttemptId column that PrepareTopicResultSchemaMap references.
            HasMany(a => a.TopicsStateMapped).KeyColumn("PrepareAttemptId").Cascade.SaveUpdate();
        }
    }
}
