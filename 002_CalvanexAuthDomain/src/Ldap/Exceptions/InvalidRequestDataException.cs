using System;

namespace Calvanex.Auth.Domain.Ldap.Exceptions
{
    /// <summary>
    /// This exception should be handled. 
    /// Throws when request data is invalid.
    /// </summary>
    public class InvalidRequestDataException : Exception
    {
        /// <inheritdoc />
        public InvalidRequestDataException(string message) : base(message)
        {
        }
    }
}
