/*
 * Returns the one session manager it was built with, so every repository and unit of work it
 * serves shares that manager.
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

        #region ISessionManagerProvider Members

        public ISessionManager GetSessionManager()
        {
            return _sessionManager;
        }

        #endregion
    }
}
