/*
 * Adapts a plain ADO.NET connection to the native-connection base type, so raw SQL can run without
 * an NHibernate session.
 */
using System.Data;
using NHibernate;

namespace JALNOTIX.Core.Data
{
    public class NativeDbConnectionBasedOnDbConection : BaseNativeDbConnection
    {
        private readonly IDbConnection _dbConnection;

        public NativeDbConnectionBasedOnDbConection(IDbConnection dbConnection)
        {
            _dbConnection = dbConnection;
        }

        /// <summary>
        /// Only the command text is set on the new command. The caller has to dispose it, and its
        /// connection state is not checked here.
        /// </summary>
        public override IDbCommand CreateDbCommand(string sql)
        {
            IDbCommand dbCommand = _dbConnection.CreateCommand();
            dbCommand.CommandText = sql;
            return dbCommand;
        }

        public override IDbConnection Connection => _dbConnection;

        /// <summary>
        /// Callers get null here, because this adapter never has an NHibernate session behind it.
        /// </summary>
        public override ISession GetSession()
        {
            return null;
        }
    }
}
