/*
 * Session manager that keeps its session in a field instead of a session context. Get opens the
 * session on first use and returns it until Release disposes it, after which the next Get opens a
 * new one.
 */
using System.Web.Security;

using NHibernate;
using NHibernate.Context;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class SessionManagerWithUnbindableSession : ISessionManager
    {
        private readonly ISessionFactory _sessionFactory;
        private ISession _currentSession;

        public SessionManagerWithUnbindableSession(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
        }

        public ISession Get()
        {
            if (_currentSession != null)
            {
                return _currentSession;
            }

            _currentSession = _sessionFactory.OpenSession();
            return _currentSession;
        }

        public void Release()
        {
            if (_currentSession == null)
            {
                return;
            }

            _currentSession.Dispose();
            // Clearing the field lets the next Get open a fresh session and makes a repeated
            // Release do nothing.
            _currentSession = null;
        }
    }
}
