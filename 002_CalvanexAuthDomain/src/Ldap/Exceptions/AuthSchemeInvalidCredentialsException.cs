using System;

namespace Calvanex.Auth.Domain.Ldap.Exceptions
{
    /// <summary>
    /// This exception should be handled. 
    /// Throws when auth scheme has invalid credentials.
    /// </summary>
    public class AuthSchemeInvalidCredentialsException : Exception
    {
        /// <inheritdoc />
        public AuthSchemeInvalidCredentialsException(string message) 
            : base(message)
        {
        }
        
        /// <inheritdoc />
        public AuthSchemeInvalidCredentialsException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
    }
}
