/*
 * Finds the distinct parent item ids of cached normative questions that one excerpt has selected
 * from one concrete normative material. The single method runs one SQL query on a connection the
 * caller supplies. The query joins the excerpt's topic questions to their topic, to the material
 * row, and to the question cache entry for that material's id and version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    internal static class ExcerptAffectedItemsProvider
    {
        /// <summary>
        /// The cache join matches on both MaterialId and Version, so entries cached for other
        /// versions of the same normative are ignored. DISTINCT collapses a parent shared by
        /// several selected questions into one id.
        /// </summary>
        private const string GetHighlightedItemIdsQuery = 
                                 "SELECT DISTINCT nqce.ParentItemId " +
                                     "FROM NormativeExcerptTopicQuestions netq " +
                                     "INNER JOIN NormativeExcerptTopics net ON netq.NormativeExcerptTopicId = net.Id " +
                                     "INNER JOIN Materials m ON m.Id = netq.ConcreteNormativeId " +
                                     "INNER JOIN NormativeQuestionCacheEntry nqce ON nqce.QuestionId = netq.QuestionId AND nqce.NormativeId = m.MaterialId AND nqce.NormativeVersion = m.Version " +
                                 "WHERE netq.ConcreteNormativeId = @normativeId AND net.ExcerptId = @excerptId AND m.MaterialType = 'Normative'";

        /// <summary>
        /// The connection is neither opened nor disposed here, so the caller owns its lifetime.
        /// </summary>
        public static IEnumerable<Guid> GetContainerItems(IDbConnection db, int normativeId, int excerptId)
        {
            return db.Query<Guid>(GetHighlightedItemIdsQuery, new
                                                                  {
                                                                      normativeId,
                                                                      excerptId
                                                                  });
        }
    }
}
