using System.Web.Mvc;
using System.Web.Security;

namespace Calvanex.Core.Web
{
    public static class RolesHelper
    {
        /// <summary>
        /// The role names of the request's user, from the configured role provider.
        /// </summary>
        public static string[] GetCurrentUserRoles(ControllerContext context)
        {
            return Roles.GetRolesForUser(context.HttpContext.User.Identity.Name);
        }
    }
}
