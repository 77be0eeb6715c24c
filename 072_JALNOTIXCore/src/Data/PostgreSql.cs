/*
 * Runs one-off PostgreSQL statements. ExecuteNonQuery borrows the connection of the session that
 * the manager returns. ExecuteScalar and ExecuteCommand go through Execute, which opens a fresh
 * connection from the provider's string for each call and disposes it afterwards.
 */
using System;
using Npgsql;
using NpgsqlTypes;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data
{
    public static class PostgreSql
    {

        public static int ExecuteNonQuery(string query, ISessionManager sessionManager)
        {
            using (var command = sessionManager.Get().Connection.CreateCommand())
            {
                command.CommandText = query;
                return command.ExecuteNonQuery();
            }
        }

        private static TValue Execute<TValue>(IConnectionStringProvider connectionStringProvider, string commandText, Action<NpgsqlParameterCollection> parameters, Func<NpgsqlCommand, TValue> exec)
        {
            // When the provider reports no database (for the PostgreSQL providers, no schema),
            // nothing runs and the caller gets default: null or zero for scalars, false for
            // ExecuteCommand. For those providers, DatabaseExists opens a connection of its own.
            if (!connectionStringProvider.DatabaseExists)
                return default(TValue);

            TValue result;
            using (var connection = new NpgsqlConnection(connectionStringProvider.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = commandText;
                    // The parameter callback is optional; when given, it fills the command's
                    // parameter collection before execution.
                    parameters?.Invoke(command.Parameters);
                    result = exec(command);
                }
                connection.Close();
            }
            GC.Collect();
            return result;
        }


        public static TValue ExecuteScalar<TValue>(IConnectionStringProvider connectionStringProvider, string commandText, Action<NpgsqlParameterCollection> parameters = null)
        {
            return Execute(connectionStringProvider, commandText, parameters, cmd =>
            {
                var result = cmd.ExecuteScalar();
                // A null scalar, as when no rows come back, maps to default(TValue); any other
                // value is cast directly.
                if (result == null)
                    return default(TValue);
                return (TValue)result;
            });
        }

        public static bool ExecuteCommand(IConnectionStringProvider connectionStringProvider, string commandText, Action<NpgsqlParameterCollection> parameters = null)
        {
            // Returns true only when at least one row is reported as affected.
            return Execute(connectionStringProvider, commandText, parameters, cmd => cmd.ExecuteNonQuery() > 0);
        }
    }
}
