/*
 * Lists the attribute names to request from LDAP entries under a scheme.
 */
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Factories;

public interface ILdapEntryAttributesFactory
{
	string[] Make(LdapAuthScheme scheme);
}
