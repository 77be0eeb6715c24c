using System;

namespace Calvanex.Auth.Domain.Ldap.Exceptions
{
    /// <summary>
    /// This exception should be handled. 
    /// Throws when user has invalid credentials.
    /// </summary>
    public class UserInvalidCredentialsException : Exception
    {
        /// <inheritdoc />
        public UserInvalidCredentialsException(string message) 
            : base(message)
        {
        }
        
        /// <inheritdoc />
        public UserInvalidCredentialsException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
    }
}
