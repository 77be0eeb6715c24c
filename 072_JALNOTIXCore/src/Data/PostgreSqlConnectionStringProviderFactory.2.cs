using Npgsql;

namespace JALNOTIX.Core.Data
{
    public class PostgreSqlConnectionStringProviderFactory : IConnectionStringProviderFactory
    {
        private readonly string _moduleName;

        /// <summary>
        /// The module name fixes the schema name for every provider this factory creates.
        /// </summary>
        public PostgreSqlConnectionStringProviderFactory(string moduleName) {
            _moduleName = moduleName;
        }

        protected virtual IConnectionStringProvider InstantiateProvider(string searchPath) {
            return new PostgreSqlConnectionStringProvider(searchPath);
        }

        #region IConnectionStringProviderFactory implementation
        /// <summary>
        /// nodeName is not used. Each call builds a new provider, and that constructor runs CREATE
        /// SCHEMA IF NOT EXISTS again.
        /// </summary>
        public IConnectionStringProvider CreateProvider(string nodeName) {
            return InstantiateProvider(PostgreSqlService.GetSchemaNameBy(_moduleName));
        }
        #endregion
    }
}
