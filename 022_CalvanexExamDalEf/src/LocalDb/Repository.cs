/*
 * A generic EF Core repository over the local database context. Each write method stages its
 * entity change, queues any passed domain events in the Events set, and then calls
 * SaveChangesAsync once, so the entity change and its events go out in the same save. Overloads
 * without a token pass CancellationToken.None. GetAll returns the live set as a queryable, so
 * callers' filters are built into the SQL before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;

namespace Calvanex.Exam.Dal.Ef.LocalDb;

public class Repository<TEntity, TIdentity> : IRepository<TEntity, TIdentity>
    where TEntity : Entity<TIdentity>, new()
{
    private readonly CalvanexExamLocalDbContext _context;

    public Repository(CalvanexExamLocalDbContext context)
    {
        _context = context;
    }
    
    public IQueryable<TEntity> GetAll()
    {
        return _context.Set<TEntity>();
    }

    public Task AddAsync(TEntity entity, params Event[] events)
    {
        return AddAsync(entity, CancellationToken.None, events);
    }
    
    public async Task AddAsync(TEntity entity, CancellationToken cancellationToken, params Event[] events)
    {
        await _context.Set<TEntity>().AddAsync(entity, cancellationToken);
        await AddEventsAsync(events, cancellationToken);
        await _context.SaveChangesAsync(cancellationToken);
    }

    public Task UpdateAsync(TEntity entity, params Event[] events)
    {
        return UpdateAsync(entity, CancellationToken.None, events);
    }
    
    public async Task UpdateAsync(TEntity entity, CancellationToken cancellationToken, params Event[] events)
    {
        // Local time is stamped before Update so that the new value is part of the saved row.
        entity.LastUpdated = DateTime.Now;
        // Update marks the entity as modified, so every mapped column is written, not only the
        // changed ones.
        _context.Set<TEntity>().Update(entity);
        await AddEventsAsync(events, cancellationToken);
        await _context.SaveChangesAsync(cancellationToken);
    }

    public Task UpdateManyAsync(ICollection<TEntity> entities, params Event[] events)
    {
        return UpdateManyAsync(entities, CancellationToken.None, events);
    }
    
    public async Task UpdateManyAsync(ICollection<TEntity> entities, CancellationToken cancellationToken, params Event[] events)
    {
        // One timestamp is taken for the whole batch, so every entity gets the same LastUpdated.
        // An empty collection still saves any events passed in.
        var now = DateTime.Now;
        foreach (var entity in entities)
        {
            entity.LastUpdated = now;
            _context.Set<TEntity>().Update(entity);
        }
        await AddEventsAsync(events, cancellationToken);
        await _context.SaveChangesAsync(cancellationToken);
    }
    
    public Task DeleteAsync(TEntity entity)
    {
        return DeleteAsync(entity, CancellationToken.None);
    }
    
    /// <summary>
    /// Deletes take no events and do not stamp LastUpdated.
    /// </summary>
    public Task DeleteAsync(TEntity entity, CancellationToken cancellationToken)
    {
        _context.Remove(entity);
        return _context.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// This only queues events in the change tracker, and nothing is written until the caller's
    /// SaveChangesAsync. An empty array adds nothing.
    /// </summary>
    private async Task AddEventsAsync(Event[] events, CancellationToken cancellationToken)
    {
        var eventsSet = _context.Set<Event>();
        foreach (var e in events)
        {
            await eventsSet.AddAsync(e, cancellationToken);
        }
    }
}
