/*
 * Hands out one session per current-session context of a factory. When none is bound it opens and
 * binds a new one, and Release unbinds and disposes it. The context kind is the one the
 * configuration registers, by default thread-static, so each thread sees its own session.
 */
using NHibernate;
using NHibernate.Context;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class DefaultSessionManager : ISessionManager
    {
        private ISessionFactory _sessionFactory;

        public DefaultSessionManager(IModuleDatabaseContext databaseContext)
            :this(databaseContext.GetSessionFactory())
        {
        }

        public DefaultSessionManager(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
        }

        public ISession Get()
        {
            ISession session = null;
            if (CurrentSessionContext.HasBind(_sessionFactory))
            {
                session = _sessionFactory.GetCurrentSession();
                if (session == null)
                {
                    // A binding that yields no session is dropped, so a fresh session can be
                    // opened and bound below.
                    CurrentSessionContext.Unbind(_sessionFactory); // remove deposited object
                }
            }

            if (session == null)
            {
                session = _sessionFactory.OpenSession();
                // let bind session
                CurrentSessionContext.Bind(session);
            }
            return session;
        }

        public virtual void Release()
        {
            if (CurrentSessionContext.HasBind(_sessionFactory))
            {
                try
                {
                    // Errors while disposing are swallowed, so Release does not throw.
                    CurrentSessionContext.Unbind(_sessionFactory).Dispose();
                }
                catch {  }
            }
        }
    }
}
