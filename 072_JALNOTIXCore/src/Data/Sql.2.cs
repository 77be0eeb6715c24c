/*
 * Runs raw SQL on the connection of the current NHibernate session, with no parameters and no
 * transaction setup here. Each command is disposed, but the session's connection is left open.
 */
using System.Data;
using System.Data.Common;
using NHibernate;
using NHibernate.Transform;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data
{
    public static class Sql
    {
        public static int ExecuteNonQuery(string query, ISessionManager sessionManager)
        {
            using (var dbCommand = sessionManager.Get().Connection.CreateCommand())
            {
                dbCommand.CommandText = query; 
                return dbCommand.ExecuteNonQuery();
            }
        }

        public static IDataReader ExecuteReader(string query, ISessionManager sessionManager)
        {
            using (var dbCommand = sessionManager.Get().Connection.CreateCommand())
            {
                dbCommand.CommandText = query;
                // The caller owns the returned reader and has to dispose it.
                return dbCommand.ExecuteReader();
            }
        }

        public static T ExecuteScalar<T>(string query, ISessionManager sessionManager)
        {
            using (var dbCommand = sessionManager.Get().Connection.CreateCommand())
            {
                dbCommand.CommandText = query;
                var obj = dbCommand.ExecuteScalar();
                // A null result gives default(T). Unboxing needs the exact CLR type of the value,
                // and a DBNull result makes the cast throw.
                return obj != null ? (T)obj : default(T);
            }
        }
    }
}
