/*
 * Deletes a stored row only when both its id and its version (Timestamp) still match, and raises
 * OptimisticLockingException when nothing matched. DeleteGivenVersion takes the id and Timestamp
 * from an entity and passes them to DeleteByIdAndVersion, which checks its arguments, opens its
 * own connection and calls the overridable TryDeleteByIdAndVersion. Adding and versioned updates
 * are left to subclasses.
 */
using System;
using System.Data;
using System.Linq.Expressions;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Common;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public abstract class OrmLiteOptimisticLockedRepository<TEntity, TDto, TId, TVersion> : OrmLiteEntityProvider<TEntity, TDto, TId>, IOptimisticLockedRepository<TEntity, TId, TVersion>  
        where TEntity : IOptimisticLocked<TId, TVersion> where TDto : class, IOptimisticLocked<TId, TVersion>, new()
    {
        public abstract void UpdateGivenVersion(TEntity entity);

        public abstract TId Add(TEntity entity);

        protected OrmLiteOptimisticLockedRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        protected virtual bool TryDeleteByIdAndVersion(IDbConnection db, TId id, TVersion version)
        {
            // Both conditions go into one DELETE, so a row whose Timestamp changed since it was
            // read matches nothing and the method returns false.
            return db.Delete<TDto>(e => e.Id.Equals(id) && e.Timestamp.Equals(version)) > 0;
        }

        public virtual void DeleteGivenVersion(IOptimisticLocked<TId, TVersion> entity)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            DeleteByIdAndVersion(entity.Id, entity.Timestamp);
        }

        public virtual void DeleteByIdAndVersion(TId id, TVersion version)
        {
            if (id == null)
                throw new ArgumentNullException("id");
            if (version == null)
                throw new ArgumentNullException("version");
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                // A false result also covers an id that no longer exists; the two cases raise the
                // same exception.
                if (!TryDeleteByIdAndVersion(db, id, version))
                    throw new OptimisticLockingException();
            }
        }
    }
}
