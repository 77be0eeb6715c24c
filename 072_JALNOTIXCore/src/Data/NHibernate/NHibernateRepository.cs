/*
 * Implements the repository over an NHibernate session fetched from a session manager on each
 * access. Every operation first checks for an active transaction, and when the setting allows it
 * logs the stack trace of calls made outside one without stopping them. Deletes and saves are
 * logged per entity, and Save chooses between update and insert from the id and the force flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using JALNOTIX.Core.Data.Entities;
using JALNOTIX.Core.Logging;
using log4net;

namespace JALNOTIX.Core.Data.NHibernate
{
    /// <summary>
    /// NH based repository
    /// </summary>
    public class NHibernateRepository<TEntity, TId> : Repository<TEntity, TId>
        where TEntity : class, IEntity<TId>
    {
        private readonly ISessionManager _sessionManager;
        protected readonly ILog _log;

        /// <summary>
        /// Shared by all entity types; it records calls made outside a transaction.
        /// </summary>
        private static ILog _logMT = Log.CreateLogger("missing-transaction");

        /// <summary>
        /// Read once per closed generic type, when that type is first used.
        /// </summary>
        private static readonly bool allowMissingTransactionLogging = JALNOTIX.Core.Properties.Settings.Default.AllowMissingTransactionLogging;

        public NHibernateRepository(ISessionManager manager, ILinqProvider linqProvider)
            : base(linqProvider)
        {
            _log = CreateLogger();
            _sessionManager = manager;
        }

        public NHibernateRepository(ISessionManager sessionManager)
            : base(new NHibernateLinqProvider(sessionManager))
        {
            _log = CreateLogger();
            _sessionManager = sessionManager;
        }
           
        protected ISession Session
        {
            // Asks the manager on each use, so the repository follows whichever session is
            // current.
            get { return _sessionManager.Get(); }
        }

        public override IEnumerable<TEntity> GetAll()
        {
            CheckTransaction();
            return QueryContext.AsEnumerable<TEntity>();
        }

        public override IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> expr)
        {
            CheckTransaction();
            return QueryContext.Where(expr);
        }

        public override void Delete(TEntity entity)
        {
            CheckTransaction();
            _log.TryLogOperation(entity.Id, RepositoryAction.Delete);
            Session.Delete(entity);
        }

        public override void DeleteById(TId id)
        {
            CheckTransaction();
            // Load can hand back a proxy, so a missing id may surface only when NHibernate touches
            // the entity.
            TEntity entity = LoadById(id);
            Delete(entity);
        }

        public override TEntity GetById(TId id)
        {
            CheckTransaction();
            // Returns null when no row has the id, unlike LoadById.
            return Session.Get<TEntity>(id);
        }

        public override TEntity LoadById(TId id)
        {
            CheckTransaction();
            return Session.Load<TEntity>(id);
        }

        public override void Save(TEntity entity, bool forceCreate, bool flush = false)
        {
            CheckTransaction();
            // Example with int ids: Id 5 with forceCreate false updates, while Id 0, or any id
            // with forceCreate true, creates. An inactive IPermanent entity is logged as
            // DeleteToSave.
            if (!Equals(entity.Id, default(TId)) && !forceCreate)
            {
                _log.TryLogOperation(
                    entity.Id, 
                    (!(entity is IPermanent) || (entity as IPermanent).IsActive) 
                        ? RepositoryAction.Save 
                        : RepositoryAction.DeleteToSave);
                Session.Update(entity);
            }
            else
            {
                _log.TryLogOperation(entity.Id, RepositoryAction.Save);
                // A forced create keeps an id the caller gave (e.g. an employee synced or read from
                // the directory by its id); without one the mapping's generator makes it.
                if (Equals(entity.Id, default(TId)))
                    Session.Save(entity);
                else
                    Session.Save(entity, entity.Id);
                // Flush is only honoured on the create branch; updates wait for the session's own
                // flush.
                if (flush)
                {
                   Session.Flush();
                }
            }
        }

        private static ILog CreateLogger()
        {
            // Example: entity User gets the logger Repositories\UserRepository.
            return Log.CreateLogger("Repositories\\" + typeof(TEntity).Name + "Repository", "ALL");
        }

        private void CheckTransaction()
        {
            // Reading Session here can open and bind a session. A missing transaction is only
            // logged, never thrown.
            if (allowMissingTransactionLogging && null != Session && !Session.Transaction.IsActive)
            {
                _logMT.Error(Environment.StackTrace);
            }
        }
    }

    /// <summary>
    /// Shortcut for entities keyed by int.
    /// </summary>
    public class NHibernateRepository<TEntity> : NHibernateRepository<TEntity, int>
        where TEntity : class, IEntity<int>
    {
        public NHibernateRepository(ISessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
