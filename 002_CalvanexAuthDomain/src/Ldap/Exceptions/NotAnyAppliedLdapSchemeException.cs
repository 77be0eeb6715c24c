using System;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Exceptions
{
    /// <summary>
    /// This exception should be handled.
    /// Throws when does not find any applied ldap scheme.
    /// </summary>
    public class NotAnyAppliedLdapSchemeException : Exception
    {
        /// <inheritdoc />
        public NotAnyAppliedLdapSchemeException(CalvanexScope scope, Guid nodeId) 
            : base($"Not applied any ldap scheme for [{scope}] - [{nodeId}]")
        {
        }
    }
}
