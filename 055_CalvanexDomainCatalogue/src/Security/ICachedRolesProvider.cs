/*
 * Declares a role membership check that takes only a role name, with no user argument.
 */
namespace Calvanex.Domain.Catalogue.Security
{
    public interface ICachedRolesProvider
    {
        bool IsUserInRole(string role);
    }
}
