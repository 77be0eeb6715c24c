/*
 * Creates an NHibernate repository for any entity and id type, asking the provider for a session
 * manager on every call, so each repository gets whichever manager the provider returns at
 * creation time.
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

        public virtual IRepository<TEntity, TId> CreateFor<TEntity, TId>() where TEntity : class, IEntity<TId>
        {
            return new NHibernateRepository<TEntity, TId>(_sessionManagerProvider.GetSessionManager());
        }
    }
}
