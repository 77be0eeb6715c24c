/*
 * Defines three repository shapes, each an IQueryable so LINQ can run on it, and each with get,
 * load and delete by id. The entity-typed form, bound to entities keyed by TId, adds GetAll, a
 * filtered Get, Save and Delete. The parameterless form offers the same members over plain
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Linq;
using System.Collections;
using NHibernate;

namespace JALNOTIX.Core.Data
{
	public interface IRepository<TId> : IQueryable
	{
		object GetById(TId id);
		object LoadById(TId id);
		void DeleteById(TId id);
	}

	public interface IRepository<TEntity, TId> : IQueryable<TEntity>
		where TEntity : class, IEntity<TId>
	{
		IEnumerable<TEntity> GetAll();
		IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> expr);
		TEntity GetById(TId id);
		TEntity LoadById(TId id);
		void DeleteById(TId id);
		void Save(TEntity entity);
		void Delete(TEntity entity);
	}

	public interface IRepository : IQueryable
	{
		IEnumerable<object> GetAll();
		IEnumerable<object> Get(Expression<Func<object, bool>> expr);
		object GetById(object id);
		object LoadById(object id);
		void DeleteById(object id);
		void Save(object entity);
		void Delete(object entity);
	}
}
