/*
 * Authenticates a login and password for a scope and node id rather than a given scheme, and
 * returns claims keyed by name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Services.Authenticators;

public interface IScopeAuthenticator
{
	Task<IReadOnlyDictionary<string, LdapClaim>> AuthenticateAsync(string login, string password, CalvanexScope scope, Guid nodeId);
}
