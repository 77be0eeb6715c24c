/*
 * Declares a lookup that returns an array of strings for a given login.
 */
namespace Calvanex.Ldap.Auth
{
    public interface ILdapAdminScopeUserGroupsProvider
    {
        string[] FetchUserGroups(string login);
    }
}
