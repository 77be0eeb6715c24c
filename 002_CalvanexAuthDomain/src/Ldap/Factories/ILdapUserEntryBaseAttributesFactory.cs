/*
 * Extracts a user entry's base attributes into an LdapUserEntryBaseAttributes value.
 */
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Factories;

public interface ILdapUserEntryBaseAttributesFactory
{
  LdapUserEntryBaseAttributes Make(LdapEntry ldapEntry);
}
