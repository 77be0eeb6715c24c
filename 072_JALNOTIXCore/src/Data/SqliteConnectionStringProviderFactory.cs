/*
 * Maps each node to one SQLite file per module in that node's data directory; for module Billing,
 * the file is Billing.db2 in that directory. InstantiateProvider is virtual so subclasses can wrap
 * or replace the provider.
 */
using System.IO;

namespace JALNOTIX.Core.Data
{
    public class SqliteConnectionStringProviderFactory : IConnectionStringProviderFactory
    {
        private string _moduleName;

        public SqliteConnectionStringProviderFactory(string moduleName)
        {
            _moduleName = moduleName;
        }

        protected virtual IConnectionStringProvider InstantiateProvider(string fileName) => new SqliteConnectionStringProvider(fileName);

        public IConnectionStringProvider CreateProvider(string nodeName)
        {
            string fileName = Path.Combine(PlatformPaths.OfNode(nodeName).Data, _moduleName + ".db2");
            return InstantiateProvider(fileName);
        }
    }
}
