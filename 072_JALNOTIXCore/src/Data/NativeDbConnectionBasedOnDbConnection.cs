/*
 * Adapts a plain IDbConnection to the native query API. Commands are created on the wrapped
 * connection, which this class neither opens nor disposes, and since there is no session the
 * transaction check never logs.
 */
using System.Data;
using NHibernate;

namespace JALNOTIX.Core.Data
{
    public class NativeDbConnectionBasedOnDbConnection : BaseNativeDbConnection
    {
        private readonly IDbConnection _dbConnection;

        public NativeDbConnectionBasedOnDbConnection(IDbConnection dbConnection)
        {
            _dbConnection = dbConnection;
        }

        public override IDbCommand CreateDbCommand(string sql)
        {
            IDbCommand command = _dbConnection.CreateCommand();
            command.CommandText = sql;
            return command;
        }

        public override IDbConnection Connection => _dbConnection;

        public override ISession GetSession()
        {
            return null;
        }
    }
}
