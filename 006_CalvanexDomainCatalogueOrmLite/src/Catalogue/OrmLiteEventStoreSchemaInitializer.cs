using Calvanex.Domain.Catalogue.OrmLite.EventStore;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class OrmLiteEventStoreSchemaInitializer : ISchemaInitializer
    {
        public void CreateSchema(IDbConnectionFactoryFactory factory, bool createNew)
        {
            if (createNew)
            {
                factory.DropDatabase();
            }

            using (var db = factory.Create().OpenDbConnection())
            {
                // Runs even when createNew is false, so stored events and offsets are always
                // discarded.
                db.DropAndCreateTables(typeof(EsEvent), typeof(EsOffset));
            }
        }
    }
}
