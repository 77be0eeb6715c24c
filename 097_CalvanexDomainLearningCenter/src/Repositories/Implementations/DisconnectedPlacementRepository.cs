using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the placements of a node's database ("placement"), all of them or those of the given names.
    /// </summary>
    public class DisconnectedPlacementRepository : BaseDisconnectedEntityRepository<Placement>
    {
        public DisconnectedPlacementRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "placement")
        {
        }

        /// <summary>
        /// Null names read every placement.
        /// </summary>
        public ICollection<Placement> GetAll(IReadOnlyCollection<string> names)
        {
            var parameters = new Dictionary<string, object>();
            var where = names == null ? string.Empty : names.Count == 0 ? " WHERE false" : $" WHERE Name IN ({MakeWhereIN(names, "@name", parameters)})";

            return _nativeDbConnection.GetList($"SELECT Id, Name, IsActive FROM {_table}{where} ORDER BY Id", parameters, r => new Placement
                {
                    Id = r.GetInt32(0),
                    Name = r.IsDBNull(1) ? null : r.GetString(1),
                    IsActive = !r.IsDBNull(2) && r.GetBoolean(2)
                })
                .ToList();
        }

        /// <summary>
        /// Each placement gets the Id its row is given.
        /// </summary>
        public void Insert(params Placement[] entities)
        {
            foreach (var placement in entities)
            {
                placement.Id = _nativeDbConnection.UniqueResult($"INSERT INTO {_table} (Name, IsActive) VALUES (@name, @isactive) RETURNING Id;",
                    new Dictionary<string, object> { { "@name", (object)placement.Name ?? DBNull.Value }, { "@isactive", placement.IsActive } });
            }
        }
    }
}
