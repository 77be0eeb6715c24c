/*
 * Wraps another notification executor so that non-forced notification runs cannot overlap, then
 * releases the NHibernate session manager whether the inner run succeeds or throws. The guard flag
 * is static, so it is shared by every instance of this decorator in the process. A non-forced call
 * sets the flag under the lock, runs the inner executor and clears the flag in finally. A
 * non-forced call that arrives while a run is active returns without notifying. Errors are logged
 * and not rethrown.
 */
using System;
using log4net;
using Calvanex.Domain.Exam.NHibernate;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Events;

namespace Calvanex.Domain.LearningCenter
{
    public class DisposableNotificationExecutorDecorator : INotificationExecutor
    {
        private readonly ISessionManager _sessionManager;
        private readonly INotificationExecutor _notificationExecutor;
        private readonly ILog _logger;
        /// <summary>
        /// The lock guards both the check and the set of _isStarted, so two callers cannot both see
        /// false and start.
        /// </summary>
        private static readonly object _lock = new object();
        private static bool _isStarted;

        public DisposableNotificationExecutorDecorator(ISessionManager sessionManager, INotificationExecutor notificationExecutor, ILog logger)
        {
            _sessionManager = sessionManager;
            _notificationExecutor = notificationExecutor;
            _logger = logger;
        }

        public void Notify(StartNotifyEvent startNotifyEvent)
        {
            // Forced employee-only sends skip the guard entirely: they run even during a
            // non-forced run and never touch the flag.
            if (!startNotifyEvent.ForceSendOnlyForEmployees)
            {
                lock (_lock)
                {
                    if (_isStarted)
                    {
                        return;
                    }

                    _isStarted = true;
                }
            }

            try
            {
                _notificationExecutor.Notify(startNotifyEvent);
                _sessionManager.Release();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // Release is repeated here so a failed run still frees the session; the exception
                // is swallowed after logging.
                _sessionManager.Release();
            }
            finally
            {
                // Only the call that took the guard clears it; a forced call must not reset a flag
                // owned by a concurrent non-forced run.
                if (!startNotifyEvent.ForceSendOnlyForEmployees)
                {
                    lock (_lock)
                    {
                        _isStarted = false;
                    }
                }
            }
        }
    }
}
