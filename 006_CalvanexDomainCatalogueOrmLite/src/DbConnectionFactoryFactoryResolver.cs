/*
 * Maps a module database provider setting to a connection-factory factory: Sqlite gets the Sqlite
 * factory, while PostgreSQL and any other value get the PostgreSQL factory.
 */
using Calvanex.Domain.Catalogue.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public static class DbConnectionFactoryFactoryResolver
    {
        public static IDbConnectionFactoryFactory ResolveBy(JALNOTIX.Core.ModuleDatabaseProvider moduleDatabaseProvider)
        {
            return moduleDatabaseProvider == JALNOTIX.Core.ModuleDatabaseProvider.PostgreSQL
                ? new PostgreSqlConnectionFactoryFactory()
                : moduleDatabaseProvider == JALNOTIX.Core.ModuleDatabaseProvider.Sqlite
                    ? new SqliteConnectionFactoryFactory() as IDbConnectionFactoryFactory
                    : new PostgreSqlConnectionFactoryFactory();
        }
    }
}
