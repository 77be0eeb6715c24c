/*
 * Tests where the reporting authorization attribute sends a request that is not signed in. A
 * hand-built context for /Reports/Upload with a query string goes through the attribute's
 * unauthorized handling. The redirect it produces is turned into a URL against a route table that
 * holds only the AuthAdmin route.
 */
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Web.Controllers.Reporting;
using Xunit;

namespace Calvanex.Web.Tests
{
    /// <summary>
    /// The report manager's authorization (031): where a user who is not signed in is sent.
    /// </summary>
    public class AuthorizeReportingTests
    {
        /// <summary>
        /// Exposes the protected HandleUnauthorizedRequest, which sets filterContext.Result instead
        /// of returning it.
        /// </summary>
        private class Unauthorized : AuthorizeReportingAttribute
        {
            public ActionResult RedirectOf(AuthorizationContext filterContext)
            {
                HandleUnauthorizedRequest(filterContext);
                return filterContext.Result;
            }
        }

        private class ReportsController : Controller
        {
            public ActionResult Upload() { return null; }
        }

        [Fact]
        public void Upload_without_signing_in_redirects_to_the_sign_in_with_the_requested_address_to_return_to()
        {
            var routes = new RouteCollection();
            // This is the only route, so the redirect can only become a URL if it targets
            // AuthAdmin.
            routes.MapRoute("AuthAdmin", "AuthAdmin/{action}", new { controller = "AuthAdmin", action = "Admin" });
            // The third HttpRequest argument is the query string, and no user is set on the
            // context.
            var http = new HttpContextWrapper(new HttpContext(
                new HttpRequest("Upload", "http://127.0.0.1/Reports/Upload", "type=1&name=Fire safety"),
                new HttpResponse(new StringWriter())));
            var controller = new ReportsController();
            var controllerContext = new ControllerContext(new RequestContext(http, new RouteData()), controller);
            var action = new ReflectedActionDescriptor(typeof(ReportsController).GetMethod("Upload"), "Upload",
                new ReflectedControllerDescriptor(typeof(ReportsController)));

            // IsType fails the test unless the result is a route redirect.
            var redirect = Assert.IsType<RedirectToRouteResult>(new Unauthorized().RedirectOf(new AuthorizationContext(controllerContext, action)));
            // The URL is resolved against the local routes, not the global RouteTable.
            var url = UrlHelper.GenerateUrl(redirect.RouteName, null, null, redirect.RouteValues, routes, controllerContext.RequestContext, false);

            Assert.StartsWith("/AuthAdmin", url);
            // Parsing the query decodes ReturnUrl, which must equal the requested path with its
            // original query.
            Assert.Equal("/Reports/Upload?type=1&name=Fire safety", HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')))["ReturnUrl"]);
        }
    }
}
