/*
 * Turns deletes of permanent entities into soft deletes: the entity stays in the database with
 * IsActive set to false. Any other entity is deleted by the base NHibernate repository. An entity
 * that reports itself as locked is skipped silently, whichever delete method is called.
 */
using NHibernate;
using NHibernate.Criterion;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data.Entities
{
    public class PermanentRepository<TEntity, TId>: NHibernateRepository<TEntity, TId>
        where TEntity : class, IEntity<TId>
    {
        public PermanentRepository(ISessionManager sessionManager)
            : base(sessionManager)
        {
        }
        protected virtual bool IsLocked(TEntity entity) {
            var lockable = entity as ILockable;
            return lockable != null && lockable.IsLocked;
        }
        /// <summary>
        /// The type check comes first, so an entity is loaded only when its type can be ILockable;
        /// any other type counts as unlocked without a database read.
        /// </summary>
        protected virtual bool IsLocked(TId id) {
            return typeof(ILockable).IsAssignableFrom(typeof(TEntity)) && IsLocked(LoadById(id));
        }
        public override void Delete(TEntity entity) {
            if (IsLocked(entity)) {
                return;
            }
            var permanent = entity as IPermanent;
            if (permanent != null) {
                permanent.IsActive = false;
            } else {
                base.Delete(entity);
            }
        }

        public override void DeleteById(TId id) {
            if (IsLocked(id)) {
                return;
            }
            // The entity is loaded and its flag is changed, but no Save call is made here, so the
            // change has to be persisted by the surrounding session.
            if (typeof(IPermanent).IsAssignableFrom(typeof(TEntity))) {
                ((IPermanent)LoadById(id)).IsActive = false;
            } else {
                base.DeleteById(id);
            }
        }
    }
}
