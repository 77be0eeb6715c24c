/*
 * Picks the embedded database manager for a provider: PostgreSql gets an EmbededPostgreDbManager,
 * and any other value gets null.
 */
namespace JALNOTIX.Core
{
    public class EmbededDbManagerProvider
    {
        public static IEmbededDbManager CreateBy(string moduleName, string dbName, string cultureName, ModuleDatabaseProvider moduleDatabaseProvider)
        {
            if(moduleDatabaseProvider == ModuleDatabaseProvider.PostgreSql)
                return new EmbededPostgreDbManager(moduleName, dbName, cultureName);
            return null;
        }
    }
}
