/*
 * A bind operation that reports a rejected or unbound bind as UserInvalidCredentialsException.
 * When the server returns InvalidCredentials, the LDAP error becomes the inner exception.
 */
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using System;

namespace Calvanex.Auth.Domain.Ldap.BasicOperations
{
    public class LdapBindUserOperation : BaseLdapBindOperation
    {
        public LdapBindUserOperation(LdapConnection ldapConnection, string login, string password) : base(ldapConnection, login, password)
        {
        }

        /// <summary>
        /// Used when the bind finishes but the connection is not bound.
        /// </summary>
        protected override void ThrowInvalidCredentialsException(string message)
        {
            throw new UserInvalidCredentialsException(message);
        }

        protected override void ThrowInvalidCredentialsException(string message, Exception innerException)
        {
            throw new UserInvalidCredentialsException(message, innerException);
        }
    }
}
