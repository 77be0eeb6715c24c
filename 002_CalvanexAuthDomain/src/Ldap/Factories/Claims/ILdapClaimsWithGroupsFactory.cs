/*
 * Asynchronously builds a user's claims including groups, from the login, the user's entry, an
 * open accessor and the scheme.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Factories.Claims;

public interface ILdapClaimsWithGroupsFactory
{
	Task<IReadOnlyDictionary<string,LdapClaim>>  MakeAsync(string login, LdapEntry userLdapEntry, LdapAccessor accessor, LdapAuthScheme scheme);
}
