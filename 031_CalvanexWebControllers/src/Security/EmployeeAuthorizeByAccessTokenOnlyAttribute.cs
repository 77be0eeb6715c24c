/*
 * Requires a valid employee access token on the request unless it is an integration request or the
 * configured registration type is Anonymous. A failing token ends the request with a 403 whose
 * body is "Unauthorized: " followed by the authorization error message. A passing token leaves the
 * request and principal untouched.
 */
#region Usings

using System;
using System.Web.Mvc;

using Calvanex.Core;
using Calvanex.Core.Mvc.Security;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories;

using JALNOTIX.Core;

using Calvanex.Core.Security;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Web.Controllers.Base;
using Calvanex.Configuration;

#endregion

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class EmployeeAuthorizeByAccessTokenOnlyAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // The integration check comes first, so integration requests never load configuration
            // or touch the token.
            if (filterContext.HttpContext.FetchIntegrationContext().IsIntegration())
            {
                return;
            }
            if (IsAnonymousRegistrationType(filterContext))
            {
                return;
            }
            var authResult = EmployeeAccessTokenAuthorization.Authorize(filterContext.HttpContext.Request);
            if (authResult.IsAuthorized)
            {
                return;
            }
            
            // For example, an error message "Token expired" produces the body "Unauthorized: Token
            // expired".
            filterContext.Result = new StatusCodeResultWithText(
                403, 
                "Unauthorized: " + authResult.ErrorMessage
            );
        }

        /// <summary>
        /// Configuration is read inside the controller's unit of work when the controller is a
        /// PController.
        /// </summary>
        private static bool IsAnonymousRegistrationType(ControllerContext filterContext)
        {
            using ((filterContext.Controller as PController)?.UnitOfWork.Create())
            {
                var config = Calvanex.Configuration.Config.Get<CalvanexConfiguration>();

                return config.RegistrationType is RegistrationType.Anonymous;
            }
        }
    }
}
