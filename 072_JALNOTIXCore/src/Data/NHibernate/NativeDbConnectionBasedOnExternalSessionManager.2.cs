/*
 * Native database connection that creates each command on the ADO.NET connection of the current
 * session from the session manager injected at construction, setting only its SQL text.
 */
using System.Data;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NativeDbConnectionBasedOnExternalSessionManager : BaseNativeDbConnection
    {
        private readonly ISessionManager _sessionManager;

        public NativeDbConnectionBasedOnExternalSessionManager(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        protected override IDbCommand CreateDbCommand(string sql)
        {
            var sessionManager = _sessionManager;
            // The session is fetched for every command, so commands follow whichever session the
            // manager holds at that time.
            var command = sessionManager.Get().Connection.CreateCommand();
            command.CommandText = sql;
            return command;
        }
    }
}
