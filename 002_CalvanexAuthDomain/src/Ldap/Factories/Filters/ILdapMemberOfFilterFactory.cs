/*
 * Turns one filter string into another LDAP filter string used for memberOf lookups.
 */
namespace Calvanex.Auth.Domain.Ldap.Factories.Filters
{
	public interface ILdapMemberOfFilterFactory
	{
		string Make(string filter);
	}
}
