/*
 * Limits admin authorization to the default node. On any other node, the request is redirected to
 * Splash/Index in the root area with a not-available message placed in ReturnUrl, before any user
 * or role check runs. On the default node, the full AuthorizeForAdminAttribute logic applies.
 */
using System.Web.Mvc;
using System.Web.Routing;
using JALNOTIX.Core;
using Calvanex.I18N;

namespace Calvanex.Web.Controllers.Security
{
    public class DefaultNodeAuthorizeAttribute : AuthorizeForAdminAttribute
    {
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!NodeData.IsDefaultNode(PContext.ExecutingModule.Context.NodeData))
            {
                var resultDictionary = new RouteValueDictionary(
                    new
                    {
                        action = "Index",
                        controller = "Splash",
                        area = "",
                        ReturnUrl = Calvanex.I18N.Calvanex.Error.NotAvailableOnCurrentNode
                    }
                );
                filterContext.Result = new RedirectToRouteResult(resultDictionary);
                return;
            }

            base.OnAuthorization(filterContext);
        }
    }
}
