/*
 * Answers each query request with NHibernate's LINQ Query on the session the manager returns at
 * that moment, so the query runs on whatever session is current then.
 */
using System.Linq;
using NHibernate.Linq;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateLinqProvider : ILinqProvider
    {
        private readonly ISessionManager _sessionManager;

        public NHibernateLinqProvider(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        #region ILinqProvider Members

        public IQueryable<T> AsQueryable<T>()
        {
            return _sessionManager.Get().Query<T>();
        }

        #endregion
    }
}
