/*
 * Reads the IsPrimary flag and worker id of every profession reference row, and can clear that
 * flag on chosen rows. GetAll joins the three columns into one '#*#'-separated string per row. It
 * splits that string with the base helper and converts the parts to int and bool. Update sends one
 * statement per entity through the base batch executor, setting IsPrimary to 0 for that entity's
 * Id.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.UpdatePolicies.From_3_2_0_To_3_2_3
{
    public class DisconnectedProfessionReferencePartitionRepository : BaseDisconnectedEntityRepository<ProfessionReferencePartition>, IReadOnlyDisconnectedEntityRepository<ProfessionReferencePartition>, IDisconnectedEntityRepositoryWithUpdate<ProfessionReferencePartition>
    {
        public DisconnectedProfessionReferencePartitionRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_ProfessionReference")
        {
        }

        public ICollection<ProfessionReferencePartition> GetAll(params object[] @params)
        {
            /// Properties separated with '#*#'
            var sql = @"
SELECT (
Id || '#*#' || 
ifnull(IsPrimary, 'empty') || '#*#' || 
ifnull(WorkerId, 'empty')
) AS Value 
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_ProfessionReference
";
            // Unlike the other repositories, this query names the table directly instead of using
            // _table, so both must stay in step if the table is renamed.
            return _nativeDbConnection.GetList(sql).Select(e =>
            {
                var properties = BaseDisconnectedEntityRepository<ProfessionReferencePartition>.SplitEntityOnProperties(e);

                // IsPrimary is true only for the text "1" or "true"; NULL, "0" or any other value
                // give false. A NULL WorkerId becomes 0, so all such rows share one group when the
                // policy groups by worker.
                return new ProfessionReferencePartition
                {
                    Id = int.Parse(properties[0]),
                    IsPrimary = (properties[1] != "empty") && (properties[1] == "1" || properties[1] == "true"),
                    WorkerId = (properties[2] != "empty") ? int.Parse(properties[2]) : 0
                };
            }).ToList();
        }

        public void Update(params ProfessionReferencePartition[] entities)
        {
            // The entity's IsPrimary and WorkerId are not read; every entity passed in gets its
            // flag cleared by Id.
            ExecuteWithBatch(entities, e => $@"UPDATE {_table} SET IsPrimary = 0 WHERE Id = {e.Id}");
        }
    }
}
