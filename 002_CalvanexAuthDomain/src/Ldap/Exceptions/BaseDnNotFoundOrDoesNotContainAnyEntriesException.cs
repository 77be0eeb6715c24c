using System;

namespace Calvanex.Auth.Domain.Ldap.Exceptions
{
    /// <summary>
    /// This exception should be handled.
    /// Throws when does not find any DN entries.
    /// </summary>
    public class BaseDnNotFoundOrDoesNotContainAnyEntriesException : Exception
    {
        /// <inheritdoc />
        public BaseDnNotFoundOrDoesNotContainAnyEntriesException()
            : base("Base DN not found or does not contain any entries.")
        {
        }
    }
}
