/*
 * Implements the entity repository over NHibernate. Queries go through the base class's
 * QueryContext, while get, load, save and delete go straight to the session. The session is
 * fetched from the manager on each use rather than stored. The one-parameter subclass fixes TId to
 * int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Linq;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data.NHibernate
{
	public class NHibernateRepository<TEntity, TId> : Repository<TEntity, TId> where TEntity : class, IEntity<TId>
	{
		private readonly ISessionManager _sessionManager;

		public NHibernateRepository(ISessionManager manager, ILinqProvider linqProvider)
			: base(linqProvider)
		{
			_sessionManager = manager;
		}

		public NHibernateRepository(ISessionManager sessionManager)
			: base(new NHibernateLinqProvider(sessionManager))
		{
			_sessionManager = sessionManager;
		}

		protected ISession Session
		{
			// Read on every access, so each operation uses whatever session the manager holds at
			// that moment.
			get { return _sessionManager.Get(); }
		}

		public override IEnumerable<TEntity> GetAll()
		{
			return QueryContext.AsEnumerable();
		}

		public override IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> expr)
		{
			return QueryContext.Where(expr);
		}

		public override void Delete(TEntity entity)
		{
			Session.Delete(entity);
		}

		public override void DeleteById(TId id)
		{
			// Session.Load may return an uninitialised proxy instead of reading the row first, and
			// Delete then removes that entity.
			var entity = LoadById(id);

			Delete(entity);
		}

		public override TEntity GetById(TId id)
		{
			return Session.Get<TEntity>(id);
		}

		public override TEntity LoadById(TId id)
		{
			return Session.Load<TEntity>(id);
		}

		public override void Save(TEntity entity)
		{
			Save(entity, false);
		}

		public virtual void Save(TEntity entity, bool forceCreate)
		{
			// An Id equal to the default marks a new entity. With int keys, Id 0 is saved as new
			// and Id 5 is updated, unless forceCreate is true, which makes it a save either way.
			if (!Equals(entity.Id, default(TId)) && !forceCreate)
			{
				Session.Update(entity);
			}
			else
			{
				Session.Save(entity);
			}
		}
	}

	public class NHibernateRepository<TEntity> : NHibernateRepository<TEntity, int> where TEntity : class, IEntity<int>
	{
		public NHibernateRepository(ISessionManager sessionManager)
			: base(sessionManager)
		{
		}
	}
}
