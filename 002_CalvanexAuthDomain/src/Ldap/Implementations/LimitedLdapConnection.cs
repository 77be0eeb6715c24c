/*
 * Wraps an LDAP connection with a timer that disconnects it once it has gone unused for longer
 * than a limit. GetConnection refreshes the last-use time. The timer callback Watch runs every
 * watch interval, compares the elapsed time with the limit and, once the limit is passed,
 * disconnects and stops the timer. The timestamp is guarded by a static lock object, so all
 * instances serialize on the same lock.
 */
using System;
using System.Threading;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Implementations
{
    public class LimitedLdapConnection
    {

        /// <summary>
        /// Current UTC ticks wrapped in a TimeSpan, so subtracting two readings gives elapsed time
        /// directly.
        /// </summary>
        private TimeSpan _lastUseTimestamp;
        private readonly Timer _limitedLiveWatchdog;
        private readonly LdapConnection _connection;
        /// <summary>
        /// Idle limit in milliseconds. With 60000, a connection untouched for more than a minute is
        /// closed at the next tick.
        /// </summary>
        private readonly int _maxLiveInterval;

        public LimitedLdapConnection(LdapConnection connection, LdapAuthScheme ldapAuthScheme, int watchInterval,  int maxLiveInterval)
        {
            _connection = connection;
            _maxLiveInterval = maxLiveInterval;
            LdapAuthScheme = ldapAuthScheme;
            _lastUseTimestamp = MakeTimestampByCurrentTicks();
            // The first delay and the period are both watchInterval milliseconds, so idle expiry
            // is detected with that granularity.
            _limitedLiveWatchdog = new Timer(Watch, null, watchInterval, watchInterval);
        }

        public LdapAuthScheme LdapAuthScheme { get; }

        public LdapConnection GetConnection()
        {
            lock (_lock)
            {
                _lastUseTimestamp = MakeTimestampByCurrentTicks();
            }
            return _connection;
        }

        public void DisposeLimitedLiveWatchdog()
        {
                if(_limitedLiveWatchdog == null)
                        return;
                // Stops further ticks before the timer is disposed.
                _limitedLiveWatchdog.Change(Timeout.Infinite, Timeout.Infinite);
                _limitedLiveWatchdog.Dispose();
        }

        private void Watch(object state)
        {
            Monitor.Enter(_lock);
            // Exceptions from Disconnect are swallowed so the timer callback does not fail, and
            // the lock is released in every case.
            try
            {
                // Only an open connection is disconnected. When the connection is already closed,
                // nothing happens and the timer keeps running.
                if ((MakeTimestampByCurrentTicks() - _lastUseTimestamp).TotalMilliseconds > _maxLiveInterval && _connection.Connected)
                {
                    _connection.Disconnect();
                    DisposeLimitedLiveWatchdog();
                }
            }
            catch (Exception) { }
            finally
            {
                Monitor.Exit(_lock);
            }
        }

        private static TimeSpan MakeTimestampByCurrentTicks()
        {
            return TimeSpan.FromTicks(DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// Static, so one lock is shared by every instance.
        /// </summary>
        private static readonly object _lock = new object();
    }
}
