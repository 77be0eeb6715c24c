/*
 * Supplies NHibernate connections from the configured driver, opening each one before it is handed
 * out and disposing it when it is closed.
 */
using System;
using System.Data;
using System.Collections.Generic;
using NHibernate.Connection;
using NHibernate.Driver;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class DefaultConnectionProvider : ConnectionProvider
    {
        public override void CloseConnection(System.Data.Common.DbConnection conn)
        {
            base.CloseConnection(conn);
            conn.Dispose();
        }

        public override System.Data.Common.DbConnection GetConnection()
        {
            var conn = Driver.CreateConnection();
            // If Open throws, the connection is disposed before the exception is rethrown, so no
            // unopened connection is left behind.
            try
            {
                conn.Open();
            }
            catch (Exception)
            {
                conn.Dispose();
                throw;
            }
            return conn;
        }

        public override void Configure(IDictionary<string, string> settings)
        {
            // Only the driver is configured from the settings here.
            ConfigureDriver(settings);
        }
    }
}
