/*
 * Reads every row of the briefing table through raw SQL and writes back only its UniqueId. GetAll
 * has SQL build one '#*#'-joined string per row, with NULL columns replaced by the marker 'empty'.
 * It then splits that string with the base class helper and maps the parts onto
 * BriefingValueObject. Update passes one UPDATE statement per entity to the base class batch
 * executor.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.UpdatePolicies.From_3_2_0_To_3_2_3
{
    internal class DisconnectedBriefingValueObjectRepository : BaseDisconnectedEntityRepository<BriefingValueObject>, IReadOnlyDisconnectedEntityRepository<BriefingValueObject>, IDisconnectedEntityRepositoryWithUpdate<BriefingValueObject>
    {
        public DisconnectedBriefingValueObjectRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing")
        {
        }

        public ICollection<BriefingValueObject> GetAll(params object[] @params)
        {
            // NULL columns become 'empty' so every row splits into exactly three parts, which the
            // mapping below turns back into string.Empty or Guid.Empty.
            var sql = $@"
SELECT (
    Id || '#*#' || 
    ifnull(Name, 'empty') || '#*#' || 
    ifnull(UniqueId, 'empty')
) AS Value 
FROM {_table};
";
            return _nativeDbConnection.GetList(sql).Select(e =>
            {
                var properties = BaseDisconnectedEntityRepository<BriefingValueObject>.SplitEntityOnProperties(e);

                return new BriefingValueObject
                {
                    Id = int.Parse(properties[0]),
                    Name = (properties[1] != "empty") ? properties[1] : string.Empty,
                    UniqueId = (properties[2] != "empty") ? Guid.Parse(properties[2]) : Guid.Empty
                };
            }).ToList();
        }

        public void Update(params BriefingValueObject[] entities)
        {
            // Only UniqueId is written; Name and any other column are left as they are in the
            // table.
            ExecuteWithBatch(entities, e => $@"UPDATE {_table} SET UniqueId = '{e.UniqueId}' WHERE Id = {e.Id}");
        }
    }
}
