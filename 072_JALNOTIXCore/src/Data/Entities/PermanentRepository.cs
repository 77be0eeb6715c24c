using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data.Entities
{
    /// <summary>
    /// Реализация стандартного репозитория для сущностей, поддерживающих умное удаление
    /// </summary>
    public class PermanentRepository<TEntity, TId> : NHibernateRepository<TEntity, TId>
        where TEntity : class, IEntity<TId>
    {
        public PermanentRepository(ISessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Checks whether Entity is permanently locked (deletion is restricted)
        /// </summary>
        /// <param name="entity">Entity checked</param>
        protected virtual bool IsLocked(TEntity entity)
        {
            // Only ILockable entities can be locked. Every other entity counts as unlocked.
            var lockable = entity as ILockable;
            return lockable != null && lockable.IsLocked;
        }

        /// <summary>
        /// Checks whether Entity is permanently locked (deletion is restricted)
        /// </summary>
        /// <param name="id">Id of the entity to check</param>
        protected virtual bool IsLocked(TId id)
        {
            // Checks the type first, so no entity is loaded when TEntity cannot be locked.
            var isLockable = typeof (ILockable).IsAssignableFrom(typeof (TEntity));

            if (!isLockable)
            {
                return false;
            }

            return IsLocked(LoadById(id));
        }

        public override void Delete(TEntity entity)
        {
            // A locked entity is left untouched and no error is raised, so callers cannot tell the
            // delete was refused.
            if (IsLocked(entity))
            {
                return;
            }

            if (entity is IPermanent)
            {
                // IPermanent entities are soft-deleted: only IsActive is cleared, and nothing is
                // saved or flushed in this method.
                _log.TryLogOperation(entity.Id, RepositoryAction.Delete);
                ((IPermanent)entity).IsActive = false;
            }
            else
            {
                base.Delete(entity);
            }
        }

        public override void DeleteById(TId id)
        {
            if (IsLocked(id))
            {
                return;
            }

            if (typeof(IPermanent).IsAssignableFrom(typeof(TEntity)))
            {
                // Logged before the entity is loaded and deactivated.
                _log.TryLogOperation(id, RepositoryAction.Delete);

                var entity = LoadById(id);
                ((IPermanent)entity).IsActive = false;
            }
            else
            {
                base.DeleteById(id); 
            }
        }
    }
}
