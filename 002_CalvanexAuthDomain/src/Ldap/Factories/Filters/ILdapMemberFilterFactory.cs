/*
 * Turns one filter string into another LDAP filter string used for member lookups.
 */
namespace Calvanex.Auth.Domain.Ldap.Factories.Filters
{
	public interface ILdapMemberFilterFactory
	{
		string Make(string filter);
	}
}
