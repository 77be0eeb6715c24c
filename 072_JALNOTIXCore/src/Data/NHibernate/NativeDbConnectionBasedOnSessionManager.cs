/*
 * Works like the variant that takes a manager, except that each member finds the session manager
 * through the executing module's database at call time. The session therefore depends on which
 * module is running.
 */
using System.Data;
using NHibernate;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NativeDbConnectionBasedOnSessionManager : BaseNativeDbConnection
    {
        public override IDbCommand CreateDbCommand(string sql)
        {
            // Only the command text is set; executing and disposing the command are left to the
            // caller.
            IDbCommand command = PContext.ExecutingModule.Database.GetSessionManager().Get().Connection.CreateCommand();
            command.CommandText = sql;
            return command;
        }

        public override IDbConnection Connection
        {
            get { return PContext.ExecutingModule.Database.GetSessionManager().Get().Connection; }
        }

        public override ISession GetSession()
        {
            return PContext.ExecutingModule.Database.GetSessionManager().Get();
        }
    }
}
