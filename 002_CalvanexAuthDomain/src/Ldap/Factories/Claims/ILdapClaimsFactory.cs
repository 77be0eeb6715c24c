/*
 * Maps a single LDAP entry to a dictionary of claims keyed by name.
 */
using System.Collections.Generic;
using Novell.Directory.Ldap;

namespace Calvanex.Auth.Domain.Ldap.Factories.Claims;

public interface ILdapClaimsFactory
{
	IReadOnlyDictionary<string, LdapClaim> Make(LdapEntry entry);
}
