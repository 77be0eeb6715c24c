/*
 * Checks whether anything exists under a base DN. It runs a search limited to one result, with
 * referrals followed and an empty filter string, through the base retry loop, then reports whether
 * a first entry can be read.
 */
using Microsoft.Extensions.Logging;
using Novell.Directory.Ldap;
using System.Linq;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Ldap.BasicOperations
{
    public class LdapHasBaseDnAtLeastOneEntryOperation : LdapOperation<ILdapSearchResults>
    {
        private readonly string _baseDn;
        private readonly int _scope;
        private readonly string[] _requestedAttributes;

        public LdapHasBaseDnAtLeastOneEntryOperation(string baseDN, int scope, string[] requestedAttributes, LdapConnection ldapConnection) : base(ldapConnection)
        {
            this._baseDn = baseDN;
            this._scope = scope;
            this._requestedAttributes = requestedAttributes;
        }

        public async Task<bool> DoesBaseDnContainAtLeastOneEntryAsync(int maxRetryCount, ILogger log)
        {
            var searchResult = await ExecuteAsync(maxRetryCount, log);

            // Failures while reading the first entry give false, but a search call that exhausts
            // its retries still throws HostUnavailableException.
            try
            {
                var firstEntry = await searchResult.FirstOrDefaultAsync();

                return firstEntry != null;
            }
            catch
            {
                return false;
            }
        }

        protected override Task<ILdapSearchResults> ExecuteAsync()
        {
            // MaxResults 1 limits the search to the single entry this check needs.
            var constraints = new LdapSearchConstraints
                              {
                                  ReferralFollowing = true,
                                  MaxResults = 1
                              };

            // The false argument requests attribute values, not only attribute names.
            return _ldapConnection.SearchAsync(_baseDn, _scope, "", _requestedAttributes, false, constraints);
        }

        protected override string GetErrorLogMessage()
        {
            return $"Error while check that base DN contain at least one entry. Base DN: [{_baseDn}], requested attributes=[{string.Join(", ", _requestedAttributes ?? System.Array.Empty<string>())}].";
        }
    }
}
