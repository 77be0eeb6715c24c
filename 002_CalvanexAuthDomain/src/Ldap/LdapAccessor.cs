/*
 * Runs LDAP operations for one scheme over one connection: bind, a check that the base DN holds at
 * least one entry, single-entry search, a full paged search and a batched paged search. Each
 * method builds a fresh operation object on the shared connection and passes it the retry count
 * and page size from configuration. The attribute list is computed once from the scheme and used
 * unless a caller passes its own. Disposal either disconnects or hands the connection to the
 * factory for reuse, depending on the scheme's scope.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.BasicOperations;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Implementations.Factories;

namespace Calvanex.Auth.Domain.Ldap
{
    public class LdapAccessor: IDisposable
    {
        private readonly LdapConnection _connection;
        private readonly LdapAuthScheme _scheme;
        private readonly IAuthConfiguration _configuration;
        private readonly DefaultLdapAccessorFactory _ldapAccessorFactory;
        private readonly ILogger _log;
        private readonly string[] _requestedAttributes;


        public LdapAccessor(LdapConnection connection, 
            LdapAuthScheme scheme,
            IAuthConfiguration configuration,
            ILdapEntryAttributesFactory ldapEntryAttributesFactory,
            DefaultLdapAccessorFactory ldapAccessorFactory,
            ILogger log)
        {
            _connection = connection;
            _scheme = scheme;
            _configuration = configuration;
            _ldapAccessorFactory = ldapAccessorFactory;
            _log = log;

            // Computed once, so every search from this accessor requests the same attributes by
            // default.
            _requestedAttributes = ldapEntryAttributesFactory.Make(_scheme);
        }


        public Task BindAsync(string login, string password)
        {
            var operation = new LdapBindUserOperation(_connection, login, password);
            return operation.BindAsync(_configuration.MaxRetryCount, _log);
        }

        public Task<bool> DoesBaseDnContainAtLeastOneEntryAsync()
        {
            // Searches the whole subtree below the scheme's base DN.
            var operation = new LdapHasBaseDnAtLeastOneEntryOperation(_scheme.BaseDN, LdapConnection.ScopeSub, _requestedAttributes, _connection);
            return operation.DoesBaseDnContainAtLeastOneEntryAsync(_configuration.MaxRetryCount, _log);
        }

        public Task<LdapEntry> SearchFirstOrDefaultAsync(string filter)
        {
            var operation = new LdapSearchOperation(_scheme.BaseDN, LdapConnection.ScopeSub, filter, _requestedAttributes, _connection);
            return operation.SearchFirstOrDefaultAsync(_configuration.MaxRetryCount, _log);
        }

        /// <summary>
        /// A null requestedAttributes falls back to the scheme's list, and the configured PageSize
        /// drives paging.
        /// </summary>
        public Task<ICollection<LdapEntry>> SearchAsync(string filter, string[] requestedAttributes = null)
        {
            var operation = new LdapSearchOperation(_scheme.BaseDN, LdapConnection.ScopeSub, filter, requestedAttributes ?? _requestedAttributes, _connection);
            return operation.SearchAsync(_configuration.PageSize, _configuration.MaxRetryCount, _log);
        }

        /// <summary>
        /// Returns an async stream of entry lists, using the same page size and attribute fallback
        /// as SearchAsync.
        /// </summary>
        public IAsyncEnumerable<List<LdapEntry>> BatchSearchAsync(string filter, string[] requestedAttributes = null)
        {
            var operation = new LdapSearchOperation(_scheme.BaseDN, LdapConnection.ScopeSub, filter, requestedAttributes ?? _requestedAttributes, _connection);
            return operation.BatchSearchAsync(_configuration.PageSize, _configuration.MaxRetryCount, _log);
        }

        public void Dispose()
        {
            // Nothing is released when the connection is absent or already closed.
            if (_connection == null || !_connection.Connected)
            {
                return;
            }

            // Every scope except ExamOrPreparation disconnects here, and errors during disconnect
            // are swallowed so Dispose does not throw.
            if (_scheme.Scope != CalvanexScope.ExamOrPreparation)
            {
                try
                {
                    _connection.Disconnect();
                }
                catch (Exception) { }

                return;
            }

            // The connection is left open and passed with the scheme to the factory's Reuse.
            _ldapAccessorFactory.Reuse(_connection, _scheme);
        }
    }
}
