/*
 * Reuses the PostgreSQL factory logic against a separate event-store schema instead of the
 * catalogue schema.
 */
namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class PostgreSqlEventStoreConnectionFactoryFactory : PostgreSqlConnectionFactoryFactory
    {
        protected override string GetSchemaName()
        {
            return "CalvanexEventStore";
        }
    }
}
