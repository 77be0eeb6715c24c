/*
 * Checks a login and password against one LDAP scheme and returns the user's claims keyed by name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Services.Authenticators;

public interface ILdapAuthenticator
{
	Task<IReadOnlyDictionary<string, LdapClaim>> AuthenticateAsync(string login, string password, LdapAuthScheme scheme);
}
