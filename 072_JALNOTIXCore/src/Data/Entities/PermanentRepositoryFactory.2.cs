/*
 * Hands out a soft-deleting PermanentRepository for entity types that implement IPermanent and the
 * base NHibernate repository for all other types. Each call builds a new repository.
 */
using NHibernate;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data.Entities
{
    public class PermanentRepositoryFactory: NHibernateRepositoryFactory
    {
        /// <summary>
        /// Kept so that each PermanentRepository can be given a session manager at the moment it is
        /// created.
        /// </summary>
        private ISessionManagerProvider _sessionManagerProvider;

        public PermanentRepositoryFactory(ISessionManagerProvider sessionManagerProvider)
            : base (sessionManagerProvider)
        {
            _sessionManagerProvider = sessionManagerProvider;
        }

        public override IRepository<TEntity, TId> CreateFor<TEntity, TId>() {
            return typeof(IPermanent).IsAssignableFrom(typeof(TEntity)) ?
                (IRepository<TEntity, TId>)new PermanentRepository<TEntity, TId>(_sessionManagerProvider.GetSessionManager()) : 
                (IRepository<TEntity, TId>)base.CreateFor<TEntity, TId>();
        }
    }
}
