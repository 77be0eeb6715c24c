using NHibernate;

namespace JALNOTIX.Core.Data.NHibernate
{
    /// <summary>
    /// This is an adapter for old SessionStore and repositories based 
    /// on them who work with MVC and mixed Module and Web contexts, 
    /// (ModuleContext.GetContext().Session...) and they use ISession directly.
    /// </summary>
    public class SessionManagerWithUnbindableSession : ISessionManager
    {
        private readonly ISessionFactory _sessionFactory;

        private ISession _currentSession;

        public SessionManagerWithUnbindableSession(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
        }
        
        /// <summary>
        /// Keeps one session per manager instance, not per thread, and never binds it to the
        /// session context. After Release, the next Get opens a fresh session.
        /// </summary>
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
            _currentSession = null;
        }
        

        /// <summary>
        /// Each call builds a new manager, so callers of this method do not share sessions.
        /// </summary>
        public static ISessionManager MakeFrom(IModule module)
        {
            return new SessionManagerWithUnbindableSession(module.Database.GetSessionFactory());
        }
    }
}
