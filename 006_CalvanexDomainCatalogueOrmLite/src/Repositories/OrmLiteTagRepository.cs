/*
 * Stores tags through OrmLite, where the Tag type serves as both the row and the entity, so
 * mapping hands the row back unchanged.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories {
    using JALNOTIX.Core.Logging;
    using Schema;
    using ServiceStack.OrmLite;

    public class OrmLiteTagRepository : OrmLiteRepository<Tag, Tag, int> {
        public OrmLiteTagRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory) {
        }

        protected override Tag MapEntity(Tag dto) {
            return dto;
        }

        public override int Add(Tag entity) {
            int insertEntity;
            using (var dbConnection = ConnectionFactory.OpenDbConnection()) {
                using (var transaction = dbConnection.OpenTransaction()) {
                    dbConnection.Insert(entity);
                    // The new id is read on the same connection right after the insert and before
                    // the commit, because the last insert id is tracked per connection.
                    insertEntity = (int) dbConnection.GetLastInsertId();
                    transaction.Commit();
                }
            }
            return insertEntity;
        }

        public override void Update(Tag entity) {
            // The operation is logged before the write; unlike Add, this update runs without an
            // explicit transaction.
            Log.TryLogOperation(_log, entity.Id, JALNOTIX.Core.Data.RepositoryAction.Update);
            using (var dbConnection = ConnectionFactory.OpenDbConnection()) {
                dbConnection.Update(entity);
            }
        }
    }
}
