/*
 * A bind operation that reports a rejected or unbound bind as
 * AuthSchemeInvalidCredentialsException. When the server returns InvalidCredentials, the LDAP
 * error is passed along as the inner exception.
 */
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using System;

namespace Calvanex.Auth.Domain.Ldap.BasicOperations
{
    public class LdapBindAuthSchemeOperation : BaseLdapBindOperation
    {
        public LdapBindAuthSchemeOperation(LdapConnection ldapConnection, string login, string password) : base(ldapConnection, login, password)
        {
        }

        /// <summary>
        /// Used when the bind finishes without the connection being bound, so there is no inner
        /// exception.
        /// </summary>
        protected override void ThrowInvalidCredentialsException(string message)
        {
            throw new AuthSchemeInvalidCredentialsException(message);
        }

        protected override void ThrowInvalidCredentialsException(string message, Exception innerException)
        {
            throw new AuthSchemeInvalidCredentialsException(message, innerException);
        }
    }
}
