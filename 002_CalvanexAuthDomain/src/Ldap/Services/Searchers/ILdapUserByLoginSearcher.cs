/*
 * Looks up one user by login under a given scheme and returns their claims keyed by name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Services.Searchers;

public interface ILdapUserByLoginSearcher
{
  Task<IReadOnlyDictionary<string, LdapClaim>> SearchAsync(string login, LdapAuthScheme scheme);
}
