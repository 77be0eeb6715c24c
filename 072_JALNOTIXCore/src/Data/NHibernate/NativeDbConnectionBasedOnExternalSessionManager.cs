/*
 * Exposes the current session, its connection and ad hoc commands through a session manager passed
 * in. Each member asks the manager again, so all of them follow the session it returns at call
 * time.
 */
using System.Data;
using NHibernate;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NativeDbConnectionBasedOnExternalSessionManager : BaseNativeDbConnection
    {
        private readonly ISessionManager _sessionManager;

        public NativeDbConnectionBasedOnExternalSessionManager(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public override IDbCommand CreateDbCommand(string sql)
        {
            // Only the text is set; the command is not executed here, and the caller owns it.
            IDbCommand command = _sessionManager.Get().Connection.CreateCommand();
            command.CommandText = sql;
            return command;
        }

        public override IDbConnection Connection
        {
            get { return _sessionManager.Get().Connection; }
        }

        public override ISession GetSession()
        {
            return _sessionManager.Get();
        }
    }
}
