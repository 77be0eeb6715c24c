/*
 * Places each module's SQLite database in the data directory of the given node.
 */
using System.IO;
using JALNOTIX.Core.Properties;
using Mono.Data.Sqlite;

namespace JALNOTIX.Core.Data
{
    public class SqliteConnectionStringProviderFactory : IConnectionStringProviderFactory
    {
        private readonly string _moduleName;

        public SqliteConnectionStringProviderFactory(string moduleName) {
            _moduleName = moduleName;
        }

        #region IConnectionStringProviderFactory implementation
        public IConnectionStringProvider CreateProvider(string nodeName) {
            // The file is named after the module, so module Exam on a node gives Exam.db2 in that
            // node's data directory.
            return new SqliteConnectionStringProvider(Path.Combine(PlatformPaths.OfNode(nodeName).Data, _moduleName + ".db2"));
        }
        #endregion
    }
}
