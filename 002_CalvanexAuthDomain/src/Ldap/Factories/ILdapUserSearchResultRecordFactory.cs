/*
 * Packs one user's claims into a storable search result record, tagged with the hash of the
 * request that found them.
 */
using System.Collections.Generic;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Factories
{
	public interface ILdapUserSearchResultRecordFactory
	{
    LdapUserSearchResultRecord Make(string requestHash, IReadOnlyDictionary<string, LdapClaim> claims, LdapAuthScheme scheme);
	}
}
