/*
 * Chooses the repository class for each entity type. IPermanent types get a PermanentRepository,
 * whose deletes clear IsActive, and every other type goes to the base NHibernate factory.
 */
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data.Entities
{
    public class PermanentRepositoryFactory : NHibernateRepositoryFactory
    {
        private ISessionManagerProvider _sessionManagerProvider;

        public PermanentRepositoryFactory(ISessionManagerProvider sessionManagerProvider) : base(sessionManagerProvider)
        {
            _sessionManagerProvider = sessionManagerProvider;
        }

        public override IRepository<TEntity, TId> CreateFor<TEntity, TId>()
        {
            if (typeof(IPermanent).IsAssignableFrom(typeof(TEntity)))
            {
                // Each call fetches a new session manager from the provider.
                return new PermanentRepository<TEntity, TId>(_sessionManagerProvider.GetSessionManager());
            }

            return base.CreateFor<TEntity, TId>();
        }
    }
}
