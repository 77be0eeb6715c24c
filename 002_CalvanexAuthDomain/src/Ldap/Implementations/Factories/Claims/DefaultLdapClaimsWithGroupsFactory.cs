/*
 * Builds the claims that carry a user's DN and group list, then stores them in the claims cache
 * under the login, the scheme's Scope and its CalvanexNodeId. For FreeIPA schemes the groups come
 * from the entry's own membership attribute. For other schemes a second directory search finds
 * them, using a filter that IUsersGroupFilterFactory makes from the entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories.Claims
{
    /// <inheritdoc cref="ILdapClaimsWithGroupsFactory"/>
    public class DefaultLdapClaimsWithGroupsFactory: ILdapClaimsWithGroupsFactory
    {
        private readonly IUsersGroupFilterFactory _usersGroupFilterFactory;
        private readonly ILdapClaimsCache _ldapClaimsCache;
        private readonly IAuthConfiguration _configuration;

        /// <summary>
        /// </summary>
        /// <param name="usersGroupFilterFactory"></param>
        /// <param name="ldapClaimsCache"></param>
        /// <param name="configuration"></param>
        public DefaultLdapClaimsWithGroupsFactory(IUsersGroupFilterFactory usersGroupFilterFactory, ILdapClaimsCache ldapClaimsCache, IAuthConfiguration configuration)
        {
            _usersGroupFilterFactory = usersGroupFilterFactory;
            _ldapClaimsCache = ldapClaimsCache;
            _configuration = configuration;
        }


        /// <inheritdoc />
        public async Task<IReadOnlyDictionary<string, LdapClaim>> MakeAsync(string login, LdapEntry userLdapEntry, LdapAccessor accessor, LdapAuthScheme scheme)
        {
            var result = scheme.IsFreeIPA() ? MakeFromFreeIPA(userLdapEntry) : await MakeFromAD(userLdapEntry, accessor);
            
            // The cache is written only after the claims are built, so if the group search throws,
            // nothing is stored for this login.
            _ldapClaimsCache.Set(login, scheme.Scope, scheme.CalvanexNodeId, result);
            
            return result;
        }
        
        private async Task<IReadOnlyDictionary<string, LdapClaim>> MakeFromAD(LdapEntry userLdapEntry, LdapAccessor accessor)
        {
            var filter = _usersGroupFilterFactory.Make(userLdapEntry);
            // The search runs on the connection the caller already holds in accessor. The filter
            // matches entries that pass GroupQueryFilterCondition and either list the user's DN as
            // a member or carry the user's primary group SID.
            var groups = await accessor.SearchAsync(filter, null);
            // The Groups claim holds the DistinguishedName value of each group found. Blank values
            // are dropped, and when no groups are found the array is empty.
            return new Dictionary<string, LdapClaim>
            {
                {
                    LdapClaim.DN, new LdapClaim
                    {
                        StringValue = userLdapEntry.Dn
                    }
                },
                {
                    LdapClaim.Groups, new LdapClaim
                    {
                        StringValueArray = groups.Select(e => e.GetAttribute(_configuration.DistinguishedName).StringValue).Where(e => !string.IsNullOrWhiteSpace(e)).ToArray()
                    }
                }
            };
        }
        
        private IReadOnlyDictionary<string, LdapClaim> MakeFromFreeIPA(LdapEntry userLdapEntry)
        {
            // A missing membership attribute gives null here, which becomes an empty Groups array
            // below instead of an error.
            var groups = userLdapEntry.GetAttribute(_configuration.MemberOf);
            return new Dictionary<string, LdapClaim>
            {
                {
                    LdapClaim.DN, new LdapClaim
                    {
                        StringValue = userLdapEntry.Dn
                    }
                },
                {
                    LdapClaim.Groups, new LdapClaim
                    {
                        StringValueArray = groups?.StringValueArray ?? new string[0]
                    }
                }
            };
        }
    }
}
