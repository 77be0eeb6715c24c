/*
 * Sets up the PostgreSQL event store schema by optionally dropping the database, then creating the
 * events and offsets tables on one connection.
 */
using Calvanex.Domain.Catalogue.OrmLite.EventStore;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class OrmLiteEventStoreSchemaInitializer : ISchemaInitializer
    {
        public void CreateSchema(IDbConnectionFactoryFactory factory, bool createNew)
        {
            // Dropping first means both checks below find no tables, so both are recreated empty.
            if (createNew)
            {
                factory.DropDatabase();
            }

            using (var db = factory.Create().OpenDbConnection())
            {
                // Creates the tables only when they are missing, so stored events and offsets
                // are kept.
                if (db.SqlScalar<bool>("SELECT to_regclass('events') IS NULL", null))
                    db.DropAndCreateTables(typeof(EsEvent));
                // Each table is checked separately, so a missing offsets table is rebuilt without
                // touching existing events.
                if (db.SqlScalar<bool>("SELECT to_regclass('offsets') IS NULL", null))
                    db.DropAndCreateTables(typeof(EsOffset));
            }
        }
    }
}
