using Calvanex.Domain.Catalogue.Entities;
using JALNOTIX.Core.Logging;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// The access levels of system users, rows of the AccessLevels table.
    /// </summary>
    public class OrmLiteAccessLevelRepository : OrmLiteRepository<AccessLevel, Schema.AccessLevel, int>
    {
        public OrmLiteAccessLevelRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        protected override AccessLevel MapEntity(Schema.AccessLevel dto)
        {
            if (dto == null)
                return null;

            return new AccessLevel
            {
                Id = dto.Id,
                Name = dto.Name,
                GroupCreationRestricted = dto.GroupCreationRestricted,
                RootGroupDeletionRestricted = dto.RootGroupDeletionRestricted,
                AppointmentCreationRestricted = dto.AppointmentCreationRestricted,
                CompanyCreationRestricted = dto.CompanyCreationRestricted,
            };
        }

        private static Schema.AccessLevel MapDto(AccessLevel entity)
        {
            return new Schema.AccessLevel
            {
                Id = entity.Id,
                Name = entity.Name,
                GroupCreationRestricted = entity.GroupCreationRestricted,
                RootGroupDeletionRestricted = entity.RootGroupDeletionRestricted,
                AppointmentCreationRestricted = entity.AppointmentCreationRestricted,
                CompanyCreationRestricted = entity.CompanyCreationRestricted,
            };
        }

        public override int Add(AccessLevel entity)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                db.Insert(MapDto(entity));
                entity.Id = (int)db.GetLastInsertId();
            }
            return entity.Id;
        }

        public override void Update(AccessLevel entity)
        {
            _log.TryLogOperation(entity.Id, JALNOTIX.Core.Data.RepositoryAction.Update);
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                db.Update(MapDto(entity));
            }
        }
    }
}
