using System.Web.Mvc;
using System.Web.Security;

namespace Calvanex.Core.Web
{
    public static class RolesHelper
    {
        /// <summary>
        /// The role names of the request's user, from the configured role provider; none while role
        /// management is off, as FlatNavigation passes on.
        /// </summary>
        public static string[] GetCurrentUserRoles(ControllerContext context)
        {
            return Roles.Enabled ? Roles.GetRolesForUser(context.HttpContext.User.Identity.Name) : new string[] { };
        }
    }
}
