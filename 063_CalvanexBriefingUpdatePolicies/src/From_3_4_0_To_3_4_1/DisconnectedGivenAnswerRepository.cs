/*
 * Loads given answers that have question text but no hash, and writes back their hash. GetAll
 * selects only rows whose QuestionText is non-blank and whose QuestionTextHash is empty or NULL.
 * Each row is packed as a '#*#'-joined string, and the base GetAll splits it and runs the mapping
 * lambda. Update batches one UPDATE per entity that sets only QuestionTextHash.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System.Collections.Generic;
using NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_0_To_3_4_1
{
    public class DisconnectedGivenAnswerRepository : BaseDisconnectedEntityRepository<GivenAnswer_3_4_1>, IReadOnlyDisconnectedEntityRepository<GivenAnswer_3_4_1>, IDisconnectedEntityRepositoryWithUpdate<GivenAnswer_3_4_1>
    {
        public DisconnectedGivenAnswerRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_GivenAnswer")
        {
        }

        public ICollection<GivenAnswer_3_4_1> GetAll(params object[] @params)
        {
            // The filter skips rows that already have a hash, so running the policy again picks up
            // only rows still lacking one; blank or whitespace-only question texts are never
            // returned.
            var sql = @"
SELECT (
    ga.Id || '#*#' || 
    ifnull(ga.QuestionText, 'empty') || '#*#' || 
    ifnull(ga.QuestionTextHash, 'empty')
) as Value
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_GivenAnswer as ga
WHERE (ga.QuestionText <> '' AND ga.QuestionText IS NOT NULL AND trim(ga.QuestionText) <> '') AND (ga.QuestionTextHash = '' OR ga.QuestionTextHash ISNULL);";

            // The 'empty' marker is mapped back to null for both text columns.
            return base.GetAll(sql, properties => new GivenAnswer_3_4_1
            {
                Id = int.Parse(properties[0]),
                QuestionText = properties[1] != "empty" ? properties[1] : null,
                QuestionTextHash = properties[2] != "empty" ? properties[2] : null
            });
        }

        public void Update(params GivenAnswer_3_4_1[] entities)
        {
            // The hash is placed in quotes as it is; the policy fills it with lowercase hex digits
            // only.
            ExecuteWithBatch(entities, e => $@"UPDATE {_table} SET QuestionTextHash = '{e.QuestionTextHash}' WHERE Id = {e.Id}");
        }
    }
}
