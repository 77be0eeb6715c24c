/*
 * Connection provider that opens each connection from the configured driver and disposes it if
 * opening fails. Closing runs the base close and then disposes the connection, and configuration
 * only sets up the driver.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class DefaultConnectionProvider : global::NHibernate.Connection.ConnectionProvider
    {
        public override void CloseConnection(IDbConnection conn)
        {
            base.CloseConnection(conn);
            // Disposing after the base close frees the connection object as well as closing it.
            conn.Dispose();
        }

        public override IDbConnection GetConnection()
        {
            IDbConnection connection = Driver.CreateConnection();
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                connection.Dispose();
                // The half-created connection is disposed before the original exception is
                // rethrown with its stack intact.
                throw;
            }
            return connection;
        }

        public override void Configure(IDictionary<string, string> settings)
        {
            ConfigureDriver(settings);
        }
    }
}
