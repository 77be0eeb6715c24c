/*
 * One page of user claim dictionaries, with the total match count and a Seed string returned to
 * the caller.
 */
using System.Collections.Generic;

namespace Calvanex.Auth.Domain.Ldap.Services.Searchers
{
        public class LdapUsersVirtualSearchResponse
        {
                public ICollection<IReadOnlyDictionary<string, LdapClaim>> UsersClaims { get; set; }
                
                public int TotalCount { get; set; }
                
                public string Seed { get; set; }
        }
}
