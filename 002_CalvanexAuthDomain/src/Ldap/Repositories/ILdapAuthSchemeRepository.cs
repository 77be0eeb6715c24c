/*
 * Loads, saves and removes LDAP auth schemes, with get and remove addressing a scheme by scope and
 * Calvanex node id.
 */
using System;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Repositories;

public interface ILdapAuthSchemeRepository
{
	Task<LdapAuthScheme> GetAsync(CalvanexScope scope, Guid calvanexNodeId);

	Task SaveAsync(LdapAuthScheme scheme);

	Task RemoveAsync(CalvanexScope scope, Guid calvanexNodeId);
}
