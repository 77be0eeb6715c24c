/*
 * Authorization filter that acts only on AJAX requests (header X-Requested-With equal to
 * XMLHttpRequest). An unauthenticated one gets a 500 result carrying the UnauthorizedAjax text,
 * which stops the action from running. Non-AJAX and authenticated requests pass through unchanged.
 */
using System;
using System.Web.Mvc;
using Calvanex.I18N;
using Calvanex.Core.Mvc.Security;

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class ErrorOnUnauthorizedAjaxRequestAttribute : ActionFilterAttribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext.HttpContext.Request.Headers["X-Requested-With"] != "XMLHttpRequest")
            {
                return;
            }

            if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                filterContext.Result = new StatusCodeResultWithText(500, Calvanex.I18N.Core.Messages.UnauthorizedAjax);
            }
        }
    }
}
