/*
 * Typed repository that is itself LINQ-queryable over TEntity. It adds fetching by id or by
 * predicate, saving and deleting. GetById and LoadById share one signature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data
{
    public interface IRepository<TEntity, TId> : IQueryable<TEntity> where TEntity : class, IEntity<TId>
    {
        IEnumerable<TEntity> GetAll();

        IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> expr);
        
        TEntity GetById(TId id);
        
        TEntity LoadById(TId id);
        
        void DeleteById(TId id);
        
        void Save(TEntity entity);
        
        /// <summary>
        /// flush defaults to false, so callers must pass true explicitly to request a flush.
        /// </summary>
        void Save(TEntity entity, bool forceCreate, bool flush = false);
        
        void Delete(TEntity entity);
    }
}
