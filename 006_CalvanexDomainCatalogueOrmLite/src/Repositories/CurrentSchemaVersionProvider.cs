/*
 * Reads the highest catalogue schema version and the highest exam schema version recorded in the
 * UpdateEvents table. Each call opens a fresh connection from the injected factory and maps the
 * single aggregate row onto SchemaVersionInfo.
 */
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using ServiceStack.OrmLite;
using System;
using System.Data;
using System.Linq;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories {
    public class CurrentSchemaVersionProvider {
        private IDbConnectionFactory _connectionFactory;
        private const string GetMaxVersionsQuery =
            @"SELECT MAX(DatabaseSchemaUpdateEventCatalogueSchemaVersion) MaxCatalogueSchemaVersion, MAX(DatabaseSchemaUpdateEventExamSchemaVersion) MaxExamSchemaVersion FROM UpdateEvents;";
        
        public CurrentSchemaVersionProvider(IDbConnectionFactory connectionFactory){
            if (connectionFactory == null) {
				throw new ArgumentNullException("connectionFactory");
            }
            _connectionFactory = connectionFactory;
        }

        public SchemaVersionInfo GetMaxSchemesVersion()
        {
            using (IDbConnection db = _connectionFactory.OpenDbConnection())
            {
                // MAX without GROUP BY yields exactly one row, so when UpdateEvents is empty both
                // values are null.
                return db.Query<SchemaVersionInfo>(GetMaxVersionsQuery).FirstOrDefault();
            }
        }
    }
}
