/*
 * Reads all subdivisions as id and name pairs and inserts new ones, one statement per entity.
 * Insert writes each generated id back into its entity, so callers can use the ids right after the
 * call.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <inheritdoc />
    public class DisconnectedSubdivisionRepository : BaseDisconnectedEntityRepository<Subdivision>, IDisconnectedEntityRepositoryWithReadInsert<Subdivision>
    {
        public DisconnectedSubdivisionRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Subdivision")
        {
        }

        /// <summary>
        /// The params argument is ignored, and every row of the table is returned.
        /// </summary>
        public ICollection<Subdivision> GetAll(params object[] @params)
        {
            return GetAll($@"SELECT (Id || '{DELIMITER}' || Name) AS Value FROM {_table};",
                properties =>
                    new Subdivision()
                    {
                        Id = int.Parse(properties[0]),
                        Name = properties[1]
                    }
            );
        }

        public void Insert(params Subdivision[] entities)
        {
            foreach (Subdivision entity in entities)
            {
                // OrderInSubdivisionsStructure and PreshiftBriefingsPerDay start at 0; a null Name
                // becomes an empty string.
                string sqlIdCommand = $@"
INSERT INTO {_table} (Name, OrderInSubdivisionsStructure, PreshiftBriefingsPerDay)
VALUES ('{entity.Name?.Replace("'", "''")}', 0, 0)
RETURNING id;";

                entity.Id = _nativeDbConnection.UniqueResult(sqlIdCommand);
            }
        }
    }
}
