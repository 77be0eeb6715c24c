/*
 * Runs raw SQL against PostgreSQL in two ways: on the connection of the current NHibernate
 * session, or on a fresh Npgsql connection built from a connection string provider. The provider
 * path skips all work when DatabaseExists is false and returns default values instead.
 */
using System;
using Npgsql;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data
{
    public static class PostgreSql
    {
        public static int ExecuteNonQuery(string query, ISessionManager sessionManager)
        {
            // Only the command is disposed. The connection belongs to the session and stays open.
            using (var dbCommand = sessionManager.Get().Connection.CreateCommand()) {
                dbCommand.CommandText = query;
                return dbCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns default(TValue) without opening a connection when the target is missing.
        /// Otherwise it opens a connection, lets the caller add parameters, runs exec on the
        /// command, closes the connection, and forces a full garbage collection before returning.
        /// </summary>
        private static TValue Execute<TValue>(IConnectionStringProvider connectionStringProvider
            , string commandText
            , Action<NpgsqlParameterCollection> parameters
            , Func<NpgsqlCommand, TValue> exec) {
            if (!connectionStringProvider.DatabaseExists) {
                return default(TValue);
            }
            TValue result;
            using (var connection = new NpgsqlConnection(connectionStringProvider.ConnectionString)) {
                connection.Open();
                using (var cmd = connection.CreateCommand()) {
                    cmd.CommandText = commandText;
                    if (parameters != null) {
                        parameters(cmd.Parameters);
                    }
                    result = exec(cmd);
                }
                connection.Close();
            }
            GC.Collect();
            return result;
        }

        public static TValue ExecuteScalar<TValue>(IConnectionStringProvider connectionStringProvider
            , string commandText
            , Action<NpgsqlParameterCollection> parameters = null) {
            return Execute(connectionStringProvider, commandText, parameters, (NpgsqlCommand cmd) => {
                object result = cmd.ExecuteScalar();
                // Unboxing needs the exact CLR type: a bigint result such as count(*) arrives as
                // long, so it must be read as long, not int. A DBNull result is not null, so the
                // cast throws.
                return result != null ? (TValue)result : default(TValue);
            });
        }
        
        public static bool ExecuteCommand(IConnectionStringProvider connectionStringProvider
            , string commandText
            , Action<NpgsqlParameterCollection> parameters = null) {
            // Returns true only when at least one row was affected; it also returns false when the
            // database is missing.
            return Execute(connectionStringProvider, commandText, parameters, (NpgsqlCommand cmd) => 
                cmd.ExecuteNonQuery() > 0);
        }
    }
}
