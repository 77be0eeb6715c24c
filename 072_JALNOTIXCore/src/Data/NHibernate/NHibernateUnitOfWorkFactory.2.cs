/*
 * Creates read or write units of work on the session manager the provider returns at that moment,
 * and starts the transaction before handing the unit of work back.
 */
using System.Web.Security;
using NHibernate;
using System.Data;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateUnitOfWorkFactory : UnitOfWorkFactory
    {
        private ISessionManagerProvider _sessionManagerProvider;

        public NHibernateUnitOfWorkFactory(ISessionManagerProvider sessionManagerProvider)
        {
            _sessionManagerProvider = sessionManagerProvider;
        }

        protected virtual IUnitOfWork Create(DesiredAccess access, IsolationLevel isolationLevel)
        {
            var unitOfWork = new NHibernateUnitOfWork(_sessionManagerProvider.GetSessionManager(), access);
            // If beginning the transaction throws, the caller receives the exception and no unit
            // of work.
            unitOfWork.CreateTransaction(isolationLevel);
            return unitOfWork;
        }

        public override IUnitOfWork CreateRead(IsolationLevel isolationLevel)
        {
            return Create(DesiredAccess.Read, isolationLevel);
        }

        public override IUnitOfWork CreateWrite(IsolationLevel isolationLevel)
        {
            return Create(DesiredAccess.Write, isolationLevel);
        }
    }
}
