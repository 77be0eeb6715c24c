/*
 * Returns a PostgreSQL manager for the PostgreSql provider and null for every other provider, so
 * callers must check the result.
 */
using System.ServiceProcess;
using Npgsql;
namespace JALNOTIX.Core
{
    public class EmbededDbManagerProvider
    {
        public static IEmbeddedDbManager CreateBy(string moduleName, string cultureName, ModuleDatabaseProvider moduleDatabaseProvider)
        {
            if (moduleDatabaseProvider == ModuleDatabaseProvider.PostgreSql)
                return new EmbeddedPostgreDbManager(moduleName, cultureName);

            return default(IEmbeddedDbManager);
        }
    }
}
