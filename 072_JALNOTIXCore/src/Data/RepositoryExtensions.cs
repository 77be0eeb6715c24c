/*
 * Adds overloads taking nullable ids to repositories; a null id means nothing to do. Also adds a
 * delete by predicate that removes matches one at a time.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace JALNOTIX.Core.Data
{
    public static class RepositoryExtensions
    {
        public static void Delete<TEntity, TId>(
            this IRepository<TEntity, TId> repo,
            Expression<Func<TEntity, Boolean>> expr)
            where TEntity : class, IEntity<TId>
        {
            // Each matching entity is fetched and then deleted on its own, so the repository's
            // per-entity delete applies to every match.
            foreach (var entity in repo.Get(expr))
                repo.Delete(entity);
        }

        public static TEntity GetById<TEntity, TId>(
            this IRepository<TEntity, TId> repo, TId? id)
            where TEntity : class, IEntity<TId>
            where TId : struct
        {
            // A null id returns null without querying the repository.
            if (!id.HasValue)
                return null;
            return repo.GetById(id.Value);
        }

        public static TEntity LoadById<TEntity, TId>(
            this IRepository<TEntity, TId> repo, TId? id)
            where TEntity : class, IEntity<TId>
            where TId : struct
        {
            if (!id.HasValue)
                return null;
            return repo.LoadById(id.Value);
        }

        public static void DeleteById<TEntity, TId>(
            this IRepository<TEntity, TId> repo, TId? id)
            where TEntity : class, IEntity<TId>
            where TId : struct
        {
            // A null id deletes nothing.
            if (!id.HasValue)
                return;
            repo.DeleteById(id.Value);
        }
    }
}
