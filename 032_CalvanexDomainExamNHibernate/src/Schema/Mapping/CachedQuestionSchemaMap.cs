/*
 * Maps cached questions to CachedQuestions with identity ids, each linked to a topic and owning
 * its answers.
 */
using System;
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedQuestionSchemaMap : ClassMap<CachedQuestionSchema>
    {
        public CachedQuestionSchemaMap()
        {
            Table(@"CachedQuestions");

            Id(q => q.Id).GeneratedBy.Identity();
            // UniqueId and TopicId share one unique key, so a UniqueId may repeat across topics
            // but only once per topic.
            Map(q => q.UniqueId).Not.Nullable().UniqueKey("UniqueIndex_CachedQuestion_UniqueIdAndTopic");
            Map(q => q.AnswerType).Not.Nullable();
            Map(q => q.Text).Not.Nullable();
            Map(q => q.QuestionMainImg).Nullable();

            References(q => q.TopicMapped).Column("TopicId").Cascade.SaveUpdate().UniqueKey("UniqueIndex_CachedQuestion_UniqueIdAndTopic");
            // Uses the same QuestionId column that CachedAnswerSchemaMap references, so both
            // mappings write it.
            HasMany(q => q.AnswersMapped).KeyColumn(@"QuestionId").Cascade.SaveUpdate();
        }
    }
}
