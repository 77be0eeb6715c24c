/*
 * The base for LDAP operations that retry. A subclass supplies a single attempt (the parameterless
 * ExecuteAsync) and an error message, and ExecuteAsync(maxRetryCount, log) repeats the attempt
 * until one returns without throwing. Each failure first goes to ThrowExceptionIfCritical, which
 * subclasses use to leave the loop for errors not worth retrying, and is then logged as a warning.
 * Retries run back to back with no delay between them.
 */
using Microsoft.Extensions.Logging;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Ldap.BasicOperations
{
    public abstract class LdapOperation<TResult>
    {
        private const int ExecutingTimeLimitMilliseconds = 50000;// 50 sec

        protected readonly LdapConnection _ldapConnection;

        protected LdapOperation(LdapConnection ldapConnection)
        {
            _ldapConnection = ldapConnection;
        }

        protected async Task<TResult> ExecuteAsync(int maxRetryCount, ILogger log)
        {
            var timer = new Stopwatch();
            timer.Start();

            var retryNumber = 0;
            TResult result = default;

            while (true)
            {
                try
                {
                    result = await ExecuteAsync();

                    break;
                }
                catch (Exception ex)
                {
                    ThrowExceptionIfCritical(ex);

                    log.LogWarning($"{GetErrorLogMessage()}: attempt retry #{retryNumber + 1} \r\n {ex}");

                    retryNumber++;

                    // maxRetryCount counts attempts, not extra tries: with 3, the third failure
                    // throws, and with 0 or 1, the first failure throws.
                    if (retryNumber >= maxRetryCount)
                    {
                        throw new HostUnavailableException(GetErrorLogMessage() + ". Max retries", ex);
                    }

                    // The 50-second limit is checked only after a failure, so a single slow
                    // attempt that succeeds is never cut short.
                    if (timer.ElapsedMilliseconds > ExecutingTimeLimitMilliseconds)
                    {
                        timer.Reset();
                        throw new HostUnavailableException(GetErrorLogMessage() + ". Time for executing operation is exceeded", ex);
                    }
                }
            }

            return result;
        }

        protected abstract Task<TResult> ExecuteAsync();

        protected virtual void ThrowExceptionIfCritical(Exception ex)
        {
        }

        protected abstract string GetErrorLogMessage();
    }
}
