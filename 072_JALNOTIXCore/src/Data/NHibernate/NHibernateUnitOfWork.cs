/*
 * Wraps one transaction on the session manager's current session. The constructor begins it,
 * Commit commits it, and Dispose rolls back whatever was not committed, clears the session and
 * releases the manager. Without an explicit level, ReadCommitted is used.
 */
using System;
using System.Data;
using NHibernate;
using NHibernate.Linq;

namespace JALNOTIX.Core.Data.NHibernate
{
 
    public class NHibernateUnitOfWork : IUnitOfWork
    {
        private readonly ISession _session;
        private readonly ITransaction _transaction;
        private readonly ISessionManager _sessionManager;

        public NHibernateUnitOfWork(ISessionManager sessionManager ) : this(sessionManager, IsolationLevel.ReadCommitted)
        {}
        
        public NHibernateUnitOfWork(ISessionManager sessionManager, IsolationLevel isolationLevel)
        {
            if (sessionManager == null)
            {
                throw new ArgumentNullException("sessionManager");
            }
            _sessionManager = sessionManager;
            
            _session = sessionManager.Get();
            try
            {
                // If beginning fails, the manager is released with its errors ignored, and the
                // original exception is rethrown.
                _transaction = _session.BeginTransaction(isolationLevel);
            }
            catch
            {
                try
                {
                    _sessionManager.Release();
                }
                catch { }
                throw;
            }
            // Takes the transaction off the finalizer queue, leaving its cleanup to Dispose.
            GC.SuppressFinalize(_transaction);
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Dispose()
        {
            // Still active means Commit was not called or did not finish, so the work is undone.
            if (_transaction.IsActive)
            {
                try
                {
                    _transaction.Rollback();
                }
                catch{}
            }
            // Each step swallows its own errors so that the later steps still run.
            try
            {
                _transaction.Dispose();
            }
            catch { }
            try
            {
                _session.Clear();
            }
            catch { }
            try
            {
                _sessionManager.Release();
            }
            catch { }
        }
    }
}
