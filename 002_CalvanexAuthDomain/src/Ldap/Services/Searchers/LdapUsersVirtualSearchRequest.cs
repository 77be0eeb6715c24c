/*
 * Parameters for a paged, sortable user search against a scheme: filter text, login, name,
 * explicit ids, skip and take counts, sort field and direction, and flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Services.Searchers
{
        public class LdapUsersVirtualSearchRequest
        {
                public string Filter { get; set; }

                public string Login { get; set; }

                public string Name { get; set; }

                public string Seed { get; set; }

                public ICollection<Guid> Ids { get; set; }

                public LdapAuthScheme Scheme { get; set; }
                
                public int Skip { get; set; }
                
                public int Take { get; set; }
                
                public string SortField { get; set; }
                
                public bool SortAsc { get; set; }

                public bool HideIncorrect { get; set; }

                public bool TakeIdentity { get; set; }

                /// <summary>
                /// Ids are stringified and then sorted, so the same set in any order gives the same
                /// string: {b…, a…} joins as "a…;b…". A null or empty collection gives an empty
                /// string.
                /// </summary>
                public string IdsString => Ids is { Count: > 0 } ? string.Join(";", Ids.Select(e => e.ToString()).OrderBy(e=>e)) : "";
        }
}
