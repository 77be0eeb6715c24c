/*
 * Keeps LDAP claim dictionaries in one process-wide concurrent map keyed by login, scope and node
 * id, so a later lookup can skip the directory. Set overwrites any earlier entry for the same key,
 * and Fetch returns null on a miss.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Implementations
{
        public class LdapClaimsCache: ILdapClaimsCache
        {
                /// <summary>
                /// Static, so every instance shares one map, and no member of this class removes
                /// entries.
                /// </summary>
                private static readonly ConcurrentDictionary<string, IReadOnlyDictionary<string, LdapClaim>> _claimsCache =
                        new ConcurrentDictionary<string, IReadOnlyDictionary<string, LdapClaim>>();

                public void Set(string login, CalvanexScope scope, Guid nodeId, IReadOnlyDictionary<string, LdapClaim> claims)
                {
                        // The key joins the three parts with no separator. The update lambda
                        // ignores the old value, so the latest claims always win.
                        _claimsCache.AddOrUpdate($"{login}{scope}{nodeId}", claims, (k, v) => claims);
                }

                public IReadOnlyDictionary<string, LdapClaim> Fetch(string login, CalvanexScope scope, Guid nodeId)
                {
                        if (_claimsCache.TryGetValue($"{login}{scope}{nodeId}", out var result))
                        {
                                return result;
                        }
                        return null;
                }
        }
}
