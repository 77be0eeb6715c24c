/*
 * Creates a new NHibernate repository on each request, giving it the session manager the provider
 * returns at that moment; the repository builds its own LINQ provider over that manager.
 */
namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateRepositoryFactory : IRepositoryFactory
    {
        private ISessionManagerProvider _sessionManagerProvider;

        public NHibernateRepositoryFactory(ISessionManagerProvider sessionManagerProvider)
        {
            _sessionManagerProvider = sessionManagerProvider;
        }

        #region IRepositoryFactory Members

        public virtual IRepository<TEntity, TId> CreateFor<TEntity, TId>()
            where TEntity : class, IEntity<TId>
        {
            return new NHibernateRepository<TEntity, TId>(_sessionManagerProvider.GetSessionManager());
        }

        #endregion
    }
}
