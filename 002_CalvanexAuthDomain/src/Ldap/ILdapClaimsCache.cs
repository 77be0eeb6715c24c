/*
 * Stores and returns claims per login, scope and node id; Fetch reads what Set stored under the
 * same three keys.
 */
using System;
using System.Collections.Generic;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap;

public interface ILdapClaimsCache
{
	void Set(string login, CalvanexScope scope, Guid nodeId, IReadOnlyDictionary<string, LdapClaim> claims);

	IReadOnlyDictionary<string, LdapClaim> Fetch(string login, CalvanexScope scope, Guid nodeId);
}
