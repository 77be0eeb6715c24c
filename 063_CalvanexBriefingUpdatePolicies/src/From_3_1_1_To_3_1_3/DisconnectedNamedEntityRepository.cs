/*
 * Reads and rewrites the Id and Name columns of one table over a raw native connection rather than
 * mapped entities. GetAll has the database pack each row into one delimited string and rebuilds a
 * NamedEntity from its pieces. Update writes the names back as a batch of UPDATE statements, and
 * subclasses change which rows are read by overriding GetSelectAllSql.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_1_1_To_3_1_3
{
    internal class DisconnectedNamedEntityRepository : BaseDisconnectedEntityRepository<NamedEntity>, IDisconnectedNamedEntityRepository, IReadOnlyDisconnectedEntityRepository<NamedEntity>, IDisconnectedEntityRepositoryWithUpdate<NamedEntity>
    {
        public DisconnectedNamedEntityRepository(INativeDbConnection nativeDbConnection, string table)
            : base(nativeDbConnection, table)
        {
        }

        public ICollection<NamedEntity> GetAll(params object[] @params)
        {
            string sql = GetSelectAllSql();

            return _nativeDbConnection.GetList(sql)
                .Select(e =>
                {
                    // Piece 2 is the Name IS NULL flag, so a NULL name, read back as the
                    // placeholder 'empty', becomes an empty string, while a stored name 'empty'
                    // stays as it is.
                    string[] properties = SplitEntityOnProperties(e);
                    return new NamedEntity
                    {
                        Id = int.Parse(properties[0]),
                        Name = properties[2] == "1" ? string.Empty : properties[1]
                    };
                })
                .ToList();
        }

        public void Update(params NamedEntity[] entities)
        {
            // Single quotes are doubled so that a name like A'B is written as 'A''B' inside the
            // literal, and a null name is written as an empty string.
            ExecuteWithBatch(entities, e => string.Format("UPDATE {0} SET Name = '{2}' WHERE Id = {1}", _table, e.Id, (e.Name ?? string.Empty).Replace("'", "''")));
        }

        protected virtual string GetSelectAllSql()
        {
            return string.Format("SELECT (Id || '{0}' || ifnull(Name, 'empty') || '{0}' || (Name IS NULL)) AS Value FROM {1};", "#*#", _table);
        }
    }
}
