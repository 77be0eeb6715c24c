/*
 * Creates each unit of work on the session manager the provider returns at that call, with the
 * isolation level the caller chose.
 */
using System.Data;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateUnitOfWorkFactory : UnitOfWorkFactory
    {
        private readonly ISessionManagerProvider _sessionManagerProvider;

        public NHibernateUnitOfWorkFactory(ISessionManagerProvider sessionManagerProvider)
        {
            _sessionManagerProvider = sessionManagerProvider;
        }

        public override IUnitOfWork CreateWith(IsolationLevel isolationLevel)
        {
            return new NHibernateUnitOfWork(_sessionManagerProvider.GetSessionManager(), isolationLevel);
        }
    }
}
