/*
 * Derives a group filter string from a user's LDAP entry.
 */
using Novell.Directory.Ldap;

namespace Calvanex.Auth.Domain.Ldap.Factories.Filters;

public interface IUsersGroupFilterFactory
{
  string Make(LdapEntry ldapEntry);
}
