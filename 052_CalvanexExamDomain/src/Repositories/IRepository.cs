/*
 * Generic store for Entity<TIdentity> types that have a public parameterless constructor, offering
 * a queryable GetAll and asynchronous add, update, bulk update and delete, each with an optional
 * cancellation token. Add and update also take events as params, so an entity change and its
 * events travel in one call; delete takes no events.
 */
using System.Linq.Expressions;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.Repositories;

public interface IRepository<TEntity, TIdentity>
    where TEntity : Entity<TIdentity>, new()
{
    IQueryable<TEntity> GetAll();
    Task AddAsync(TEntity entity, params Event[] events);
    Task AddAsync(TEntity entity, CancellationToken cancellationToken, params Event[] events);

    Task UpdateAsync(TEntity entity, params Event[] events);
    Task UpdateAsync(TEntity entity, CancellationToken cancellationToken, params Event[] events);

    Task UpdateManyAsync(ICollection<TEntity> entities, params Event[] events);
    Task UpdateManyAsync(ICollection<TEntity> entities, CancellationToken cancellationToken, params Event[] events);

    Task DeleteAsync(TEntity entity);
    Task DeleteAsync(TEntity entity, CancellationToken cancellationToken);
}
