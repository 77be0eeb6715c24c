/*
 * Reads, creates and updates system user accounts. GetAll returns the id, login and role of every
 * user, and Insert adds one row per entity and stores the returned id on it. Update rewrites all
 * five account fields of each user matched by Id.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <inheritdoc />
    public class DisconnectedSystemUserRepository : BaseDisconnectedEntityRepository<SystemUser>, IDisconnectedSystemUserRepository
    {
        public DisconnectedSystemUserRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "SystemUser")
        {
        }

        public ICollection<SystemUser> GetAll(params object[] @params)
        {
            // Role is stored as the enum member's name, so Enum.Parse turns it back and throws on
            // a name SystemUserRole lacks.
            return GetAll($@"SELECT (Id || '{DELIMITER}' || Login || '{DELIMITER}' || Role) AS Value FROM {_table};",
                properties =>
                    new SystemUser()
                    {
                        Id = int.Parse(properties[0]),
                        Login = properties[1],
                        Role = (SystemUserRole)Enum.Parse(typeof(SystemUserRole), properties[2])
                    }
            );
        }

        public void Insert(params SystemUser[] entities)
        {
            foreach (SystemUser entity in entities)
            {
                // Booleans are interpolated as C# True or False and Role as its member name; a
                // null Login or PasswordHash becomes an empty string.
                string sqlIdCommand = $@"
INSERT INTO {_table} (Login, PasswordHash, IsLoginAllowed, IsGlobal, Role) 
VALUES ('{entity.Login?.Replace("'", "''")}', '{entity.PasswordHash?.Replace("'", "''")}', {entity.IsLoginAllowed}, {entity.IsGlobal}, '{entity.Role}')
RETURNING id;";

                entity.Id = _nativeDbConnection.UniqueResult(sqlIdCommand);
            }
        }

        public void Update(params SystemUser[] entities)
        {
            // Every field is overwritten, so an entity with a null PasswordHash sets the stored
            // hash to an empty string.
            ExecuteWithBatch(entities, e => $@"
UPDATE {_table} SET 
    Login = '{e.Login?.Replace("'", "''")}',
    PasswordHash = '{e.PasswordHash?.Replace("'", "''")}',
    IsLoginAllowed = {e.IsLoginAllowed},
    IsGlobal = {e.IsGlobal},
    Role = '{e.Role}'
WHERE Id = {e.Id}");
        }
    }
}
