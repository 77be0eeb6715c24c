/*
 * Runs raw SQL text on the connection of the session manager's current session, and disposes only
 * the command.
 */
using System;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data
{
    public static class Sql
    {
        public static int ExecuteNonQuery(string query, ISessionManager sessionManager)
        {
            using (var command = sessionManager.Get().Connection.CreateCommand())
            {
                command.CommandText = query;
                return command.ExecuteNonQuery();
            }
        }

        public static int ExecuteScalar(string query, ISessionManager sessionManager)
        {
            using (var command = sessionManager.Get().Connection.CreateCommand())
            {
                command.CommandText = query;
                // Reads the first column of the first row. No rows gives null, which converts to
                // 0, and a database NULL throws InvalidCastException.
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }
    }
}
