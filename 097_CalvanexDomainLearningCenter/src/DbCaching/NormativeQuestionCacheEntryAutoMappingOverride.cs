/*
 * Adds database indexes to the normative-question cache table while letting automapping handle the
 * rest of the mapping.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using System;
using System.Linq;

namespace Calvanex.Domain.LearningCenter.DbCaching
{
    /// <summary>
    /// Automapping overrides for normative-question relational cache.
    /// </summary>
    public class NormativeQuestionCacheEntryAutoMappingOverride : IAutoMappingOverride<NormativeQuestionCacheEntry>
    {
        public void Override(AutoMapping<NormativeQuestionCacheEntry> mapping)
        {
            // NormativeId and NormativeVersion share one index name, so NHibernate builds a single
            // composite index over both columns.
            mapping.Map(e => e.NormativeId)
                .Index("DbCaching_NormativeQuestionCache_Normative");

            mapping.Map(e => e.NormativeVersion)
                .Index("DbCaching_NormativeQuestionCache_Normative");

            mapping.Map(e => e.QuestionId)
                .Index("DbCaching_NormativeQuestionCache_QuestionId");
        }
    }
}
