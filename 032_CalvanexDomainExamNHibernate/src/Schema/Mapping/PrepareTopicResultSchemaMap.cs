/*
 * Maps per-topic results of a preparation attempt to their own table with identity ids, linking a
 * topic and an attempt.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Common.Prepare;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class PrepareTopicResultSchemaMap : ClassMap<PrepareTopicResultSchema>
    {
        public PrepareTopicResultSchemaMap()
        {
            Table("PrepareAttemptTopicReults");

            Id(r => r.Id).GeneratedBy.Identity();

            // Stored through the PrepareState custom type and required.
            Map(r => r.TopicState).CustomType<PrepareState>().Not.Nullable();

            References(r => r.TopicMapped).Column("PrepareTopicId").Not.Nullable().Cascade.SaveUpdate();
            // Both references are required, so a result row cannot exist without its topic and
            // attempt.
            References(r => r.AttemptMapped).Column("PrepareAttemptId").Not.Nullable().Cascade.SaveUpdate();
        }
    }
}
