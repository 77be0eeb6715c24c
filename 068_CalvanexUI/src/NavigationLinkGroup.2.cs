/*
 * A top-menu group parsed from either a linkGroup element or an addToGroup element. A linkGroup
 * defines a group; an addToGroup only names an existing group and supplies extra links for
 * Navigation to merge into it. The element name sets NodeType before the base attribute parsing,
 * so the ParsePriority and ParseText overrides can skip the priority and text that addToGroup does
 * not need. A group is active when any of its links is, and it renders as one anchor pointing at
 * its lowest-priority link.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;
using JALNOTIX.Core;
using Calvanex.Core.Extensibility;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace Calvanex.UI {
    public class NavigationLinkGroup : NavigationItem {


        public NavigationLinkGroup(IModule module)
            : base(module) {
        }

        /// <summary>
        /// Тип
        /// </summary>
        public LinkGroupNodeType NodeType { get; private set; }

        /// <summary>
        /// Ссылки
        /// </summary>
        public IList<NavigationLink> Links { get; set; }

        protected virtual LinkGroupNodeType GetNodeType(XElement element) {
            switch(element.Name.LocalName) {
                case "linkGroup": return LinkGroupNodeType.NewGroup;
                case "addToGroup": return LinkGroupNodeType.ExtendExistingGroup;
                // Any other element name throws NotSupportedException.
                default: throw new NotSupportedException("Only linkGroup and addToGroup nodes are supported");
            }
        }

        protected virtual IList<NavigationLink> ParseLinks(XElement element) {
            List<NavigationLink> links = new List<NavigationLink>();
            // Only direct link children are read; each is parsed with the group's module, so
            // resources resolve through the same kernel.
            foreach(XElement subElement in element.Elements(XName.Get("link"))) {
                NavigationLink link = new NavigationLink(Module);
                link.Parse(subElement);
                links.Add(link);
            }
            return links;
        }

        public override bool IsActive(ViewContext context, IViewDataContainer viewDataContainer, System.Web.Routing.RouteCollection routeCollection) {
            return Links.Any(l => l.IsActive(context, viewDataContainer, routeCollection));
        }


        public override void RenderLink(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection) {

            // The lowest Priority value wins; a group without links writes nothing.
            NavigationLink link = Links.OrderBy(l => l.Priority).FirstOrDefault();
            if(link == null)
                return;

            Dictionary<string, object> attributes = new Dictionary<string, object>(1);
            // The group name doubles as a CSS class. When active, a group named "reports" gets
            // class "active reports".
            attributes.Add("class", Name);

            if(IsActive(context, viewDataContainer, routeCollection)) {
                attributes.Clear();
                attributes.Add("class", "active " + Name);
            }

            HtmlHelper helper = GetHtmlHelper(viewDataContainer);
            // The anchor shows the group's Text but targets the chosen link's route values.
            var mvcHtmlString = helper.ActionLink(Text, (string)(link.Routes["action"]), link.Routes, attributes);
            context.Writer.Write(mvcHtmlString);
        }

        public override void Parse(XElement element) {
            // NodeType must be set before base.Parse, because the overrides below read it.
            NodeType = GetNodeType(element);
            base.Parse(element);
            Links = ParseLinks(element);
        }

        protected override int ParsePriority(IDictionary<string, string> attributes) {
            if(NodeType == LinkGroupNodeType.ExtendExistingGroup)
                return 0;

            return base.ParsePriority(attributes);
        }

        protected override string ParseText(IDictionary<string, string> attributes) {
            if(NodeType == LinkGroupNodeType.ExtendExistingGroup)
                return null;

            return base.ParseText(attributes);
        }
    }
}
