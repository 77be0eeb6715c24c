using System.Web.Security;

namespace Calvanex.Domain.Catalogue.Security
{
    /// <summary>
    /// The roles of the signed-in user as the role principal of the request holds them (the role
    /// manager's cache), without asking the role provider again.
    /// </summary>
    public class CachedRolesProvider : ICachedRolesProvider
    {
        private readonly RolePrincipal _principal;

        public CachedRolesProvider(RolePrincipal principal)
        {
            _principal = principal;
        }

        public bool IsUserInRole(string role)
        {
            return _principal.IsInRole(role);
        }
    }
}
