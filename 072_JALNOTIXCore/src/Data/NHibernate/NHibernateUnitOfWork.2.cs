/*
 * Wraps one NHibernate transaction on the session supplied by a session manager. CreateTransaction
 * must run before Commit or Dispose; it retries BeginTransaction with random pauses of one to two
 * seconds and gives up after repeated failures. Commit is allowed only with write access. Dispose
 * rolls back a transaction that is still active, releases the session manager and disposes the
 * transaction, swallowing errors from each step so every step is attempted.
 */
using System;
using System.Data;
using System.Threading;
using NHibernate;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateUnitOfWork : IUnitOfWork
    {
        private ISession _session;
        private ITransaction _transaction;
        private readonly ISessionManager _sessionManager;
        private readonly DesiredAccess _access;

        public NHibernateUnitOfWork(ISessionManager sessionManager, DesiredAccess access)
        {
            if (sessionManager == null)
            {
                throw new ArgumentNullException("sessionManager");
            }

            _access = access;
            _sessionManager = sessionManager;
        }

        public void CreateTransaction(IsolationLevel isolationLevel)
        {
            _session = _sessionManager.Get();
            Random r = new Random();
            bool beganTransaction = false;
            const int minWaitTime = 1000; // In milliseconds 
            const int maxWaitTime = 2000; // In milliseconds
            int countAttempt = 0;
            while (!beganTransaction)
            {
                try
                {
                    _transaction = _session.BeginTransaction(isolationLevel);
                    beganTransaction = true;
                }
                catch (Exception e)
                {
                    // The count is tested before it is incremented: failures with counts 0 through
                    // 10 sleep and retry, and the twelfth failure throws after eleven waits.
                    if (countAttempt++ > 10)
                    {
                        // The session is released before throwing, and any release error is
                        // ignored so the timeout exception is the one reported.
                        try { _sessionManager.Release(); } catch { }
                        throw new InvalidOperationException("Exceeded the number of attempts to start a transaction." + e);
                    }
                    // Next(1000, 2000) excludes its upper bound, so each wait lasts 1000 to 1999
                    // milliseconds.
                    Thread.Sleep(r.Next(minWaitTime, maxWaitTime));
                }
            }  
            // The transaction's finalizer is suppressed; Dispose is where this transaction gets
            // disposed.
            GC.SuppressFinalize(_transaction);
        }

        public void Commit()
        {
            if (_access != DesiredAccess.Write)
            {
                throw new InvalidOperationException("Current unit of work session hasn't got write access.");
            }
            // After a successful commit the transaction is no longer active, so Dispose skips the
            // rollback.
            _transaction.Commit();
        }

        public void Dispose()
        {
            if (_transaction.IsActive)
            {
                try
                {
                    // A failed rollback is ignored so the release and disposal below still run.
                    _transaction.Rollback();
                }
                catch
                {
                }
            }

            try
            {
                // The session is released before the transaction object is disposed.
                _sessionManager.Release();
            }
            catch { }

            try
            {
                if (_transaction != null)
                {
                    _transaction.Dispose();
                }
            }
            catch { }
        }
    }
}
