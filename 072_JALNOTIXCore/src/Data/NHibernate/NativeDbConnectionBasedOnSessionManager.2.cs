/*
 * Native database connection that creates each command on the session of the executing module's
 * session manager, found through PContext every time a command is made.
 */
using System.Data;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NativeDbConnectionBasedOnSessionManager : BaseNativeDbConnection
    {
        protected override IDbCommand CreateDbCommand(string sql)
        {
            var sessionManager = PContext.ExecutingModule.Database.GetSessionManager();
            var command = sessionManager.Get().Connection.CreateCommand();
            command.CommandText = sql;
            return command;
        }
    }
}
