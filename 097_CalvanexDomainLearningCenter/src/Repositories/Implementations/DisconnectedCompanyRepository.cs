/*
 * Reads companies by name and inserts new ones, writing each new row's Id back onto its Company
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the companies of a node's database ("company"), all of them or those of the given names.
    /// </summary>
    public class DisconnectedCompanyRepository : BaseDisconnectedEntityRepository<Company>
    {
        public DisconnectedCompanyRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "company")
        {
        }

        /// <summary>
        /// Null names read every company.
        /// </summary>
        public ICollection<Company> GetAll(IReadOnlyCollection<string> names)
        {
            var parameters = new Dictionary<string, object>();
            // Null names mean no filter. An empty list still runs the query, but with WHERE false,
            // so it returns no rows. Names are not made distinct and are passed to MakeWhereIN as
            // they are.
            var where = names == null ? string.Empty : names.Count == 0 ? " WHERE false" : $" WHERE Name IN ({MakeWhereIN(names, "@name", parameters)})";

            // Names are matched exactly as the database compares them. Rows come back ordered by
            // Id, and a null IsActive reads as false.
            return _nativeDbConnection.GetList($"SELECT Id, Name, INN, IsActive FROM {_table}{where} ORDER BY Id", parameters, r => new Company
                {
                    Id = r.GetInt32(0),
                    Name = r.IsDBNull(1) ? null : r.GetString(1),
                    INN = r.IsDBNull(2) ? null : r.GetString(2),
                    IsActive = !r.IsDBNull(3) && r.GetBoolean(3)
                })
                .ToList();
        }

        /// <summary>
        /// Each company gets the Id its row is given.
        /// </summary>
        public void Insert(params Company[] entities)
        {
            foreach (var company in entities)
            {
                // There is one insert per company, in array order. A null Name or INN is written
                // as SQL NULL, and the Id returned by RETURNING replaces the object's Id.
                company.Id = _nativeDbConnection.UniqueResult($"INSERT INTO {_table} (Name, INN, IsActive) VALUES (@name, @inn, @isactive) RETURNING Id;",
                    new Dictionary<string, object> { { "@name", (object)company.Name ?? DBNull.Value }, { "@inn", (object)company.INN ?? DBNull.Value }, { "@isactive", company.IsActive } });
            }
        }
    }
}
