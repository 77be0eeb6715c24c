/*
 * Represents one navigation link whose target comes from the attributes of an XML "action"
 * element. Parse reads the common item data first and then the route values. IsActive compares the
 * virtual path of the current request with the virtual path of this link's route. RenderLink
 * writes an anchor whose CSS class marks the link as active when the two match.
 */
using Calvanex.Core.Web;
using JALNOTIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Xml.Linq;

namespace Calvanex.UI
{
    public class NavigationLink : NavigationItem
    {
        public NavigationLink(IModule module)
            : base(module)
        {

        }

        public RouteValueDictionary Routes { get; private set; }

        /// <summary>
        /// Only the first "action" child is read. Each of its attributes becomes a route value, for
        /// example action="Index" controller="Home".
        /// </summary>
        protected virtual RouteValueDictionary ParseRoutes(XElement element)
        {
            var actionElement = element.Elements(XName.Get("action")).FirstOrDefault();
            if (actionElement == null)
                throw new System.InvalidOperationException("no route specified");
            var routes = GetAttributes(actionElement).ToDictionary(k => k.Key, v => (object)v.Value);
            return new RouteValueDictionary(routes);
        }

        public override bool IsActive(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection)
        {
            // Both the current route and this link's route are turned into virtual paths in the
            // same area context. Links that point at the same URL therefore count as equal even
            // when their route values are given in a different form.
            var actualRoute = routeCollection.GetVirtualPathForArea(context.RequestContext,
                context.RouteData.Values);
            var requiredRoute = routeCollection.GetVirtualPathForArea(context.RequestContext, Routes);
            // A link whose routes produce no URL is never active.
            if (requiredRoute == null)
                return false;
            return actualRoute.VirtualPath.Equals(requiredRoute.VirtualPath);
        }

       #pragma warning disable 0618
       /// <summary>
       /// Warning 0618 about use of obsolete members is suppressed only around this method.
       /// </summary>
       public virtual string GetUrl(Controller controller)
            {
                return controller.Url.Action((string)Routes["action"], Routes);
            }
       #pragma warning restore 0618

        public override void RenderLink(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, string[] roles)
        {
            // Items excluded by IsExcludedInOlimpoks produce no output.
            if (IsExcludedInOlimpoks())
                return;
            // These two entries become the anchor's HTML attributes: the CSS class, with "active"
            // added for the current page, and the value.
            var routeValues = new Dictionary<string, string>(2);
            if (IsActive(context, viewDataContainer, routeCollection))
                routeValues.Add("class", "active refresh-language");
            else
                routeValues.Add("class", "refresh-language");
            routeValues.Add("value", Value);
            var result = ActionLink(Routes, routeValues);
            context.Writer.Write(result);
        }

        public override void Parse(XElement element)
        {
            base.Parse(element);
            Routes = ParseRoutes(element);
        }
    }
}
