/*
 * Creates PostgreSQL schema providers for one module. Each node gets the schema name that
 * GetSchemaNameBy builds from the module and node names, and the provider's constructor creates
 * that schema.
 */
using Npgsql;

namespace JALNOTIX.Core.Data
{
    public class PostgreSqlConnectionStringProviderFactory : IConnectionStringProviderFactory
    {
        private string _moduleName;

        public PostgreSqlConnectionStringProviderFactory(string moduleName)
        {
            _moduleName = moduleName;
        }

        protected virtual IConnectionStringProvider InstantiateProvider(string searchPath) => new PostgreSqlConnectionStringProvider(searchPath);

        public IConnectionStringProvider CreateProvider(string nodeName)
        {
            return InstantiateProvider(PostgreSqlService.GetSchemaNameBy(_moduleName, nodeName));
        }
    }
}
