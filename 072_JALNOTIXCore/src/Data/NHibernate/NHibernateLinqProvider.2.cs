/*
 * Exposes entities as NHibernate LINQ queries on the session the session manager returns when
 * AsQueryable is called, so each query is bound to the session that is current at that moment.
 */
using System.Linq;

using JALNOTIX.Core.Data;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateLinqProvider : ILinqProvider
    {
        private readonly ISessionManager _sessionManager;

        public NHibernateLinqProvider(ISessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public IQueryable<T> AsQueryable<T>()
        {
            return global::NHibernate.Linq.LinqExtensionMethods.Query<T>(_sessionManager.Get());
        }
    }
}
