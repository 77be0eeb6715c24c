/*
 * Admin authorization filter built on MVC's AuthorizeAttribute. It skips the check when
 * AllowAnonymousAttribute sits on the action or its controller, and otherwise defers to the base
 * user and role check. On failure, an authenticated user gets an AccessDenied security event
 * recorded and a not-in-role message. An AJAX request then receives a 500 with the message text,
 * and any other request is redirected to the "AuthAdmin" route with ReturnUrl and, for
 * authenticated users, ErrorMessage.
 */
namespace Calvanex.Web.Controllers.Security
{
    using Calvanex.Configuration;
    using Calvanex.Core;
    using Calvanex.Core.Mvc.Security;
    using Calvanex.Domain.Catalogue;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.OrmLite;
    using Calvanex.Domain.Catalogue.OrmLite.Repositories;
    using Calvanex.Domain.Exam.NHibernate.Auth;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Networking;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Routing;
    using NodeData = JALNOTIX.Core.NodeData;

    public class AuthorizeForAdminAttribute : AuthorizeAttribute
    {
        /// <summary>
        /// One repository instance, created once by the static constructor from the executing
        /// module's database provider, is shared by every instance and request.
        /// </summary>
        private static readonly ISecurityEventRepository<SecurityEvent> _securityEventRepo;

        static AuthorizeForAdminAttribute()
        {
            _securityEventRepo =
                new OrmLiteSecurityEventRepository(
                    DbConnectionFactoryFactoryResolver
                        .ResolveBy(PContext.ExecutingModule.Context.DatabaseProvider).Create()
                );
        }

        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            var descriptor = filterContext.ActionDescriptor;

            // The action is checked first, then its controller; either one carrying
            // AllowAnonymousAttribute ends authorization without calling the base check.
            if (descriptor.IsDefined(typeof(AllowAnonymousAttribute), true))
            {
                return;
            }

            if (descriptor.ControllerDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true))
            {
                return;
            }

            base.OnAuthorization(filterContext);
        }
        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            // The URL-encoded raw URL is what gets stored as the event content, while the
            // ReturnUrl route value keeps the unencoded raw URL.
            var url = HttpUtility.UrlEncode(filterContext.RequestContext.HttpContext.Request.RawUrl);
            var values = new RouteValueDictionary { { "ReturnUrl", filterContext.RequestContext.HttpContext.Request.RawUrl } };
            var message = Calvanex.I18N.Core.Messages.UnauthorizedAjax;

            
            // Anonymous users keep the UnauthorizedAjax message, produce no security event and get
            // no ErrorMessage route value; only authenticated users who still failed the base
            // check are logged.
            if (filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                message = Calvanex.I18N.Calvanex.Auth.UserNotInRoleAuthError;
                _securityEventRepo.Add(
                    new SecurityEvent
                    {
                        TimeStamp = System.DateTime.Now,
                        EventType = SecurityEventType.AccessDenied,
                        SystemUserLogin = filterContext.HttpContext.User.Identity.Name,
                        EventContent = url,
                        IpAddress = NetworkService.GetIP(),
                        IsPrivate = false,
                        NodeId = PContext.ExecutingModule.Context.NodeData.Id
                    }
                );
                values.Add("ErrorMessage", message);
            }

            // The AJAX check comes after logging, so a denied AJAX call from a signed-in user is
            // still recorded before the 500 is returned.
            if (filterContext.HttpContext.Request.Headers["X-Requested-With"] == "XMLHttpRequest")
            {
                filterContext.Result = new StatusCodeResultWithText(500, message);
                return;
            }

            filterContext.Result = new RedirectToRouteResult("AuthAdmin", values);
        }
    }
}
