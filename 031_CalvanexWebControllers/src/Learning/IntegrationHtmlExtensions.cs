/*
 * Writes an inline POST form that holds a single submit button, for sending the user back through
 * a return action on a controller.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace Calvanex.Web.Controllers.Learning
{
    public static class IntegrationHtmlExtensions
    {
        public static void ReturnToReferringSystemButton(this HtmlHelper html, string buttonText, object routeValues = null, object htmlAttributes = null)
        {
            var htmlDic = HtmlHelper.AnonymousObjectToHtmlAttributes((htmlAttributes ?? new object()));
            // Overrides any type given in htmlAttributes, so the button always submits the
            // surrounding form.
            htmlDic["type"] = "submit";
            var valuesDic = new RouteValueDictionary(routeValues);
            // The default action and controller are written back into the route values so that
            // BeginForm receives them. For example, if no routeValues are given, the form posts to
            // ReturnToRefereingSystem on the current route's controller.
            var action = (string)(valuesDic["action"] = valuesDic["action"] ?? "ReturnToRefereingSystem");
            var controller = (string)(valuesDic["controller"] = valuesDic["controller"] ?? html.ViewContext.RouteData.Values["controller"]);
            using (
                html.BeginForm(action, controller, valuesDic, FormMethod.Post,
                               new Dictionary<string, object> {{"style", "display: inline"}}))
            {
                // The button is written straight to the view writer inside the using block, so it
                // is emitted before the form is closed.
                var tag = new ServiceStack.Html.TagBuilder("button");
                tag.MergeAttributes(htmlDic);
                tag.SetInnerText(buttonText);
                html.ViewContext.Writer.Write(tag);
            }
        }
    }
}
