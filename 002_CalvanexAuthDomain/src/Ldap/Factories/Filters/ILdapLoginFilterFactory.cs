/*
 * Builds an LDAP filter string that matches a login in the given attribute under a scheme.
 */
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Factories.Filters
{
	public interface ILdapLoginFilterFactory
	{
		string Make(string loginAttribute, string login, LdapAuthScheme scheme);
	}
}
