/*
 * Copies the six access-level fields between the domain entity and the schema row in both
 * directions and stores them with OrmLite. Add and Update each open their own connection from the
 * factory and dispose it when the call ends. Add writes the id the database reports back onto the
 * entity it was given, so the caller's object and the return value agree. Update records the
 * operation in the log before it touches the database.
 */
using JALNOTIX.Core.Logging;
using ServiceStack.OrmLite;
using AccessLevel = Calvanex.Domain.Catalogue.Entities.AccessLevel;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// The access levels (AccessLevels table): the database assigns the id of a new level, which
    /// Add returns; Update writes every column of the level.
    /// </summary>
    public class OrmLiteAccessLevelRepository : OrmLiteRepository<AccessLevel, Schema.AccessLevel, int>
    {
        public OrmLiteAccessLevelRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        /// <summary>
        /// Builds a new entity from a row; any column added to the schema must also be added here
        /// and in UnmapEntity, or it drops out of reads or writes.
        /// </summary>
        protected override AccessLevel MapEntity(Schema.AccessLevel dto)
        {
            return new AccessLevel
            {
                Id = dto.Id,
                Name = dto.Name,
                GroupCreationRestricted = dto.GroupCreationRestricted,
                RootGroupDeletionRestricted = dto.RootGroupDeletionRestricted,
                AppointmentCreationRestricted = dto.AppointmentCreationRestricted,
                CompanyCreationRestricted = dto.CompanyCreationRestricted
            };
        }

        protected virtual Schema.AccessLevel UnmapEntity(AccessLevel entity)
        {
            return new Schema.AccessLevel
            {
                Id = entity.Id,
                Name = entity.Name,
                GroupCreationRestricted = entity.GroupCreationRestricted,
                RootGroupDeletionRestricted = entity.RootGroupDeletionRestricted,
                AppointmentCreationRestricted = entity.AppointmentCreationRestricted,
                CompanyCreationRestricted = entity.CompanyCreationRestricted
            };
        }

        public override int Add(AccessLevel entity)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                db.Insert(UnmapEntity(entity));
                // GetLastInsertId must be read on the same open connection right after the insert;
                // the entity is changed in place so the caller sees its new id.
                entity.Id = (int)db.GetLastInsertId();
                return entity.Id;
            }
        }

        public override void Update(AccessLevel entity)
        {
            // The log call runs before the write, with the id the entity already carries.
            _log.TryLogOperation(entity.Id, JALNOTIX.Core.Data.RepositoryAction.Update);
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                db.Update(UnmapEntity(entity));
            }
        }
    }
}
