/*
 * A navigation link inside FlatNavigation that is active when its Name equals the container's
 * ActiveLinkName, rather than by comparing routes. Parse adds an optional comma-separated
 * addFromRoutes attribute. It names values that RenderLink copies from the current request's value
 * provider into the link's route values at render time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calvanex.Core.Extensibility;
using System.Web.Routing;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Xml.Linq;
using JALNOTIX.Core;

namespace Calvanex.UI {
    public class FlatNavigationLink:NavigationLink {
        /// <summary>
        /// Owning container; its ActiveLinkName is set by FlatNavigation.Render before the links
        /// render.
        /// </summary>
        private FlatNavigation _navigation;

        private IList<string> _addFromRoutes;

        public FlatNavigationLink(IModule module, FlatNavigation navigation)
            : base(module) {
                _navigation = navigation;
                // Empty by default, so RenderLink's copy loop does nothing when the attribute is
                // absent.
                _addFromRoutes = new List<string>(0);
        }


        public override bool IsActive(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection) {
            return Name.Equals(_navigation.ActiveLinkName);
        }

        public override void Parse(XElement element) {
            base.Parse(element);

            XAttribute addFromRoutesAttrib = element.Attribute(XName.Get("addFromRoutes"));
            if(addFromRoutesAttrib == null)
                return;

            // Empty entries are dropped but entries are not trimmed: "a,,b" gives "a" and "b",
            // while "a, b" gives "a" and " b".
            _addFromRoutes = addFromRoutesAttrib.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public override void RenderLink(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection) {
            Dictionary<string, object> attributes = new Dictionary<string, object>(1);

            if(IsActive(context, viewDataContainer, routeCollection))
                attributes.Add("class", "active");

            // Builds a separate dictionary from Routes, so adding request values below leaves the
            // parsed Routes unchanged for later renders.
            RouteValueDictionary routeValues = new RouteValueDictionary(Routes);

            foreach(string route in _addFromRoutes) {
                ValueProviderResult value = context.Controller.ValueProvider.GetValue(route);
                // Only keys present in the request overwrite; a missing key keeps its configured
                // route value, if any.
                if(value != null)
                    routeValues[route] = value.AttemptedValue;
            }

            HtmlHelper helper = GetHtmlHelper(viewDataContainer);
            // The "action" route value supplies the action name; the link text and the "active"
            // class come from above.
            var mvcHtmlString = helper.ActionLink(Text, (string)routeValues["action"], routeValues, attributes);
            context.Writer.Write(mvcHtmlString);
        }
    }
}
