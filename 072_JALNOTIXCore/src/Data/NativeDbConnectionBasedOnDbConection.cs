using System.Data;

namespace JALNOTIX.Core.Data
{
    public class NativeDbConnectionBasedOnDbConection : BaseNativeDbConnection
    {
        private readonly IDbConnection _dbConnection;

        public NativeDbConnectionBasedOnDbConection(IDbConnection dbConnection)
        {
            _dbConnection = dbConnection;
        }

        protected override IDbCommand CreateDbCommand(string sql)
        {
            IDbCommand dbCommand = _dbConnection.CreateCommand();
            dbCommand.CommandText = sql;
            return dbCommand;
        }
    }
}
