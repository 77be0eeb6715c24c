/*
 * Holds the bind logic shared by both bind operations. ExecuteAsync binds with the stored login
 * and password and reports whether the connection ended up bound, and BindAsync runs that through
 * the base retry loop. Subclasses choose which exception type signals bad credentials through the
 * two ThrowInvalidCredentialsException overloads.
 */
using Microsoft.Extensions.Logging;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using System;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Ldap.BasicOperations
{
    public abstract class BaseLdapBindOperation : LdapOperation<bool>
    {
        private readonly string _login;
        private readonly string _password;

        protected BaseLdapBindOperation(LdapConnection ldapConnection, string login, string password) : base(ldapConnection)
        {
            _login = login;
            _password = password;
        }

        public async Task BindAsync(int maxRetryCount, ILogger log)
        {
            // A bind that completes but leaves the connection unbound is not retried; it is
            // reported as invalid credentials straight away.
            if (!await ExecuteAsync(maxRetryCount, log))
            {
                ThrowInvalidCredentialsException(GetErrorLogMessage());
            }
        }

        protected abstract void ThrowInvalidCredentialsException(string message);
        protected abstract void ThrowInvalidCredentialsException(string message, Exception innerException);

        protected override async Task<bool> ExecuteAsync()
        {
            await _ldapConnection.BindAsync(_login, _password);

            return _ldapConnection.Bound;
        }

        protected override void ThrowExceptionIfCritical(Exception ex)
        {
            // An InvalidCredentials result ends the retry loop at once instead of being retried,
            // because the subclass method throws from inside the loop's catch.
            if (ex is LdapException ldapException && ldapException.ResultCode == LdapException.InvalidCredentials)
            {
                ThrowInvalidCredentialsException(GetErrorLogMessage() + ". Invalid credentials", ldapException);
            }
        }

        protected override string GetErrorLogMessage()
        {
            return $"Cannot bind to user [{_login}]";
        }
    }
}
