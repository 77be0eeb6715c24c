/*
 * Declares a check of a login and password that returns only a yes-or-no result.
 */
namespace Calvanex.Ldap.Auth
{
    public interface ILdapAdminScopeAuthenticator
    {
        bool Authenticate(string login, string password);
    }
}
