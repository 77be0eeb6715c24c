/*
 * Returns the session manager given to its constructor on every call, so all callers share that
 * one manager.
 */
namespace JALNOTIX.Core.Data.NHibernate
{
    public class LocalSessionManagerProvider : ISessionManagerProvider
    {
        private ISessionManager _sessionManager;

        public LocalSessionManagerProvider(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public ISessionManager GetSessionManager()
        {
            return _sessionManager;
        }
    }
}
