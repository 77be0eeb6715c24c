/*
 * Maps cached answers to the CachedAnswers table, with database-generated identity ids and each
 * answer tied to a required question.
 */
using System;
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedAnswerSchemaMap : ClassMap<CachedAnswerSchema>
    {
        public CachedAnswerSchemaMap()
        {
            Table(@"CachedAnswers");

            Id(a => a.Id).GeneratedBy.Identity();
            Map(a => a.Text).Not.Nullable();
            Map(a => a.IsCorrect).Not.Nullable();
            // The shared unique key name joins Number and QuestionId into one constraint, so a
            // question cannot hold two answers with the same number.
            Map(a => a.Number).Not.Nullable().UniqueKey("UniqueIndex_CachedImages_NumberAndQuestionId");
            References(a => a.QuestionMapped).Column(@"QuestionId").Not.Nullable().UniqueKey("UniqueIndex_CachedImages_NumberAndQuestionId");
        }
    }
}
