/*
 * Routes a request to an admin-only or a teacher action by checking whether the current user holds
 * the administrator role. The role check asks the ASP.NET role provider for the roles of the
 * identity name and looks for the administrator role's name.
 */
using System;
using System.Security.Principal;
using System.Linq;
using System.Web.Mvc;

namespace Calvanex.UI.Mvc
{
    public static class PrincipalUserExtension
    {
        public static bool IsAdministrator(this IPrincipal source)
        {
            if(source == null)
                throw new ArgumentNullException("source");

            var currentUserRoles = System.Web.Security.Roles.GetRolesForUser(source.Identity.Name);
            // Format "f" yields the enum member name, and Contains on the role array is an exact,
            // case-sensitive string match.
            return currentUserRoles.Contains(Calvanex.Domain.LearningCenter.NotPersisted.SystemUserRole.Administrator.ToString("f"));
    }
    }
}

namespace Calvanex.UI.Mvc
{
    public class BasedOnRoleActionExecutor
    {
        public ActionResult OpenAppropriateView(
                                                Func<ActionResult> adminAction,
                                                Func<ActionResult> teacherAction,
                                                IPrincipal user
            )
        {

            // Only the chosen delegate runs. A null user throws ArgumentNullException from
            // IsAdministrator before either action is called.
            return user.IsAdministrator() ? adminAction() : teacherAction();
        }
    }
}
