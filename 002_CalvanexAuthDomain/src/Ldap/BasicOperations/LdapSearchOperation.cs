/*
 * Runs an LDAP search through the base retry loop in three ways: the first entry only, all entries
 * gathered across pages, or one page at a time as an async stream. Paging uses the simple paged
 * results control, where each request carries the page size and the cookie from the previous
 * response. Paging stops when a response has no such control or returns an empty cookie. Because
 * the parameterless ExecuteAsync takes no arguments, each public method stores the constraints for
 * its next request in _ldapSearchConstraints before calling the retry loop.
 */
using Microsoft.Extensions.Logging;
using Novell.Directory.Ldap;
using Novell.Directory.Ldap.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Ldap.BasicOperations
{
    public class LdapSearchOperation : LdapOperation<ILdapSearchResults>
    {
        private readonly string _baseDn;
        private readonly int _scope;
        private readonly string _filter;
        private readonly string[] _requestedAttributes;
        /// <summary>
        /// Holds the constraints of the current call only, so overlapping calls on one instance
        /// would share this field.
        /// </summary>
        private LdapSearchConstraints _ldapSearchConstraints;
        private static readonly LdapSearchConstraints _searchConstraints;

        public LdapSearchOperation(string baseDN, int scope, string filter, string[] requestedAttributes, LdapConnection ldapConnection) : base(ldapConnection)
        {
            _baseDn = baseDN;
            _scope = scope;
            _filter = filter;
            _requestedAttributes = requestedAttributes;
        }

        public async Task<LdapEntry> SearchFirstOrDefaultAsync(int maxRetryCount, ILogger log)
        {
            // Uses the shared static constraints: referrals are followed and no paging control is
            // sent.
            _ldapSearchConstraints = _searchConstraints;

            var result = await ExecuteAsync(maxRetryCount, log);

            return await result.FirstOrDefaultAsync();
        }

        public async Task<ICollection<LdapEntry>> SearchAsync(int pageSize, int maxRetryCount, ILogger log)
        {
            var ldapEntries = new List<LdapEntry>();
            // An empty cookie asks the server for the first page.
            var cookie = new byte[] { };
            ILdapSearchResults searchResult;

            do
            {
                // For example, with pageSize 500 and 1200 matching entries, pages of 500, 500 and
                // 200 are read. The first two responses return a non-empty cookie and the third an
                // empty one, which ends the loop.
                searchResult = await SearchAsync(maxRetryCount, pageSize, cookie, log);

                await foreach (var searchResultEntity in searchResult)
                {
                    // for some reason null element appears in the end of search result
                    if (searchResultEntity != null)
                    {
                        ldapEntries.Add(searchResultEntity);
                    }
                }
            }
            while (IsNotEndOfBatch(searchResult, out cookie));

            return ldapEntries;
        }

        public async IAsyncEnumerable<List<LdapEntry>> BatchSearchAsync(int pageSize, int maxRetryCount, ILogger log)
        {
            var cachedResults = new List<LdapEntry>();
            var cookie = new byte[] { };
            ILdapSearchResults searchResult;

            do
            {
                searchResult = await SearchAsync(maxRetryCount, pageSize, cookie, log);

                await foreach (var searchResultEntity in searchResult)
                {
                    // for some reason null element appears in the end of search result
                    if (searchResultEntity != null)
                    {
                        cachedResults.Add(searchResultEntity);
                    }
                }

                // The same list instance is yielded for every page and cleared once the consumer
                // asks for the next one, so a consumer that keeps a page must copy it first. Empty
                // pages are yielded too.
                yield return cachedResults;

                cachedResults.Clear();
            }
            while (IsNotEndOfBatch(searchResult, out cookie));
        }

        /// <summary>
        /// Returns true, with the cookie for the next request, only when a paged results control
        /// carries a non-empty cookie. It is checked after the page's entries have been read.
        /// </summary>
        private static bool IsNotEndOfBatch(ILdapSearchResults result, out byte[] cookie)
        {
            cookie = null;

            if (result.ResponseControls == null)
            {
                return false;
            }

            foreach (LdapControl resultResponseControl in result.ResponseControls)
            {
                if (resultResponseControl is SimplePagedResultsControl spr) // Paging results
                {
                    cookie = spr.Cookie;

                    if (cookie != null && cookie.Length > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private Task<ILdapSearchResults> SearchAsync(int maxRetryCount, int pageSize, byte[] cookie, ILogger log)
        {
            // MaxResults 0 sets no client-side limit on the number of entries.
            var constraints = new LdapSearchConstraints
                              {
                                  ReferralFollowing = true,
                                  MaxResults = 0
                              };

            // With a pageSize of 0 or less, no paging control is sent and the whole result is
            // requested in one search.
            if (pageSize > 0)
            {
                constraints.SetControls(new SimplePagedResultsControl(pageSize, cookie));
            }

            _ldapSearchConstraints = constraints;

            return ExecuteAsync(maxRetryCount, log);
        }

        protected override Task<ILdapSearchResults> ExecuteAsync()
        {
            return _ldapConnection.SearchAsync(_baseDn, _scope, _filter, _requestedAttributes, false, _ldapSearchConstraints);
        }

        protected override string GetErrorLogMessage()
        {
            return $"Error while searching. Base DN: [{_baseDn}], filter: [{_filter}], requested attributes=[{string.Join(", ", _requestedAttributes ?? new string[0])}].";
        }

        static LdapSearchOperation()
        {
            // Only ReferralFollowing is set; other limits keep the library defaults.
            _searchConstraints = new LdapSearchConstraints
                                 {
                                     ReferralFollowing = true,
                                 };
        }
    }
}
