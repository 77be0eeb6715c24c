using System;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Exceptions
{
    /// <summary>
    /// This exception should be handled.
    /// Throws when ldap user scope is unknown.
    /// </summary>
    public class UnknownScopeException : Exception
    {
        /// <inheritdoc />
        public UnknownScopeException(CalvanexScope scope) 
            : base($"Unknown scope [{scope}]")
        {
        }
        
        /// <inheritdoc />
        public UnknownScopeException(string scope) 
            : base($"Unknown scope [{scope}]")
        {
        }
    }
}
