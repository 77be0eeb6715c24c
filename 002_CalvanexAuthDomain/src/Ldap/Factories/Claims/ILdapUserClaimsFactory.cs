/*
 * Builds name-keyed claims from a user entry under a scheme, with a flag that says whether to take
 * identity claims.
 */
using System.Collections.Generic;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Factories.Claims
{
	public interface ILdapUserClaimsFactory
	{
		IReadOnlyDictionary<string, LdapClaim> Make(LdapEntry ldapEntry, bool takeIdentity, LdapAuthScheme scheme);
	}
}
