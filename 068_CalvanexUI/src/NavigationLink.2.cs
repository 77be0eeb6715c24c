/*
 * A single menu link whose target is the attributes of its first child action element, kept as
 * route values. IsActive compares the virtual path generated from the current route data with the
 * one generated from those route values. RenderLink writes an anchor through ActionLink and adds
 * class "active" when the two paths match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;
using System.Web.Routing;
using Calvanex.Core.Extensibility;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using JALNOTIX.Core;

namespace Calvanex.UI {
    /// <summary>
    /// Ссылка для главного меню
    /// </summary>
    public class NavigationLink : NavigationItem {

        public NavigationLink(IModule module)
            : base(module) {

        }

        /// <summary>
        /// координаты ссылки, на которую должен указывать элемент меню
        /// </summary>
        public RouteValueDictionary Routes { get; private set; }

        protected virtual RouteValueDictionary ParseRoutes(XElement element) {
            // Only the first action child is used; without one, parsing throws.
            XElement routeElement = element.Elements(XName.Get("action")).FirstOrDefault();
            if(routeElement == null)
                throw new InvalidOperationException("no route specified");

            // Every attribute becomes a string route value: an action element with action="Index"
            // and controller="Home" gives action Index and controller Home.
            var d = GetAttributes(routeElement)
                .ToDictionary(k => k.Key, v => (object)v.Value);
            return new RouteValueDictionary(d);
        }

        public override bool IsActive(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection) {
            VirtualPathData current = routeCollection.GetVirtualPathForArea(context.RequestContext, context.RouteData.Values);
            VirtualPathData link = routeCollection.GetVirtualPathForArea(context.RequestContext, Routes);
            // A link whose route values match no route is never active.
            if(link == null)
                return false;
            // Ordinal string comparison of the two generated virtual paths.
            return current.VirtualPath.Equals(link.VirtualPath);
        }

        public virtual string GetUrl(Controller controller) {
            // Builds a URL from the same route values through the controller's UrlHelper, with
            // "action" as the action name.
            return controller.Url.Action((string)Routes["action"], Routes);
        }

        public override void RenderLink(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection) {
            Dictionary<string, object> attributes = new Dictionary<string, object>(1);
            if(IsActive(context, viewDataContainer, routeCollection))
                attributes.Add("class", "active");
            HtmlHelper helper = GetHtmlHelper(viewDataContainer);
            var mvcHtmlString = helper.ActionLink(Text, (string)Routes["action"], Routes, attributes);
            context.Writer.Write(mvcHtmlString);
        }

        public override void Parse(XElement element) {
            base.Parse(element);
            // Routes are parsed after the base attributes, so attribute errors are reported before
            // route errors.
            Routes = ParseRoutes(element);
        }
    }
}
