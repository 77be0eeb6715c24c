using System;

namespace Calvanex.Auth.Domain.Ldap.Exceptions
{
    /// <summary>
    /// This exception should be handled. 
    /// Throws when host is unavailable.
    /// </summary>
    public class HostUnavailableException : Exception
    {
        /// <inheritdoc />
        public HostUnavailableException(string message) 
            : base(message)
        {
        }
        
        /// <inheritdoc />
        public HostUnavailableException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
    }
}
