/*
 * Reads, creates and reactivates professions with hand-built SQL. GetAll returns every profession
 * with its id, name and active flag. Insert runs one INSERT per entity and writes the returned id
 * back, while Update only switches IsActive to true for the given ids.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <inheritdoc />
    public class DisconnectedProfessionRepository : BaseDisconnectedEntityRepository<Profession>, IDisconnectedProfessionRepository
    {
        public DisconnectedProfessionRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Profession")
        {
        }

        /// <summary>
        /// The params are ignored; IsActive is true only when its text is "true".
        /// </summary>
        public ICollection<Profession> GetAll(params object[] @params)
        {
            return GetAll($@"SELECT (Id || '{DELIMITER}' || Name || '{DELIMITER}' || IsActive) AS Value FROM {_table};",
                properties =>
                    new Profession()
                    {
                        Id = int.Parse(properties[0]),
                        Name = properties[1],
                        IsActive = properties[2] == "true",
                    }
            );
        }

        public void Insert(params Profession[] entities)
        {
            foreach (Profession entity in entities)
            {
                // New professions get fixed defaults: 3 preshift questions, active, unlocked, and
                // preshift period 1; a null Name is written as an empty string.
                string sqlIdCommand = $@"
INSERT INTO {_table} (Name, PreshiftBriefingQuestionsCount, IsActive, IsLocked, PreshiftBriefingPeriod) 
VALUES ('{entity.Name?.Replace("'", "''")}', 3, true, false, 1)
RETURNING id;";

                entity.Id = _nativeDbConnection.UniqueResult(sqlIdCommand);
            }
        }

        public void Update(params Profession[] entities)
        {
            // Only the entity's Id is used; none of its other fields are written.
            ExecuteWithBatch(entities, e => $@"UPDATE {_table} SET IsActive = true WHERE Id = {e.Id}");
        }
    }
}
