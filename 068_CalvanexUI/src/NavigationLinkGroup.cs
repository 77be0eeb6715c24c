using Calvanex.Core.Extensibility;
using JALNOTIX.Core;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using System.Xml.Linq;

namespace Calvanex.UI
{
    /// <summary>
    /// Represents a navigation group parsed from a "linkGroup" or "addToGroup" element together
    /// with its child "link" elements. A linkGroup defines a new group. An addToGroup contributes
    /// links to an existing group of the same name, and Navigation merges the two. The group
    /// renders as one anchor that points at its first allowed link. The group counts as active when
    /// any of its links matches the current route.
    /// </summary>
    public class NavigationLinkGroup : NavigationItem
    {
        public NavigationLinkGroup(IModule module)
            : base(module)
        {

        }

        public LinkGroupNodeType NodeType { get; private set; }

        public IList<NavigationLink> Links { get; set; }

        /// <summary>
        /// Any other element name is rejected with NotSupportedException.
        /// </summary>
        protected virtual LinkGroupNodeType GetNodeType(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "linkGroup":
                    return LinkGroupNodeType.NewGroup;
                case "addToGroup":
                    return LinkGroupNodeType.ExtendExistingGroup;
                default:
                    throw new System.NotSupportedException("Only linkGroup and addToGroup nodes are supported");
            }
        }

        protected virtual IList<NavigationLink> ParseLinks(XElement element)
        {
            var links = new List<NavigationLink>();
            foreach (var linkElement in element.Elements(XName.Get("link")))
            {
                // Each child link shares the group's module.
                var link = new NavigationLink(Module);
                link.Parse(linkElement);
                links.Add(link);
            }
            return links;
        }

        public override bool IsActive(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection)
        {
            // A group with no links is never active.
            return Links.Any(l => l.IsActive(context, viewDataContainer, routeCollection));
        }

        public override void RenderLink(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, string[] roles)
        {
            if (IsExcludedInOlimpoks())
                return;

            //fetching first fits link
            var subLink =
                Links.Where(l => l.IsAllowedByRole(roles) && l.Condition).OrderBy(l => l.Priority).FirstOrDefault();
            // A group with no usable link renders nothing at all, not even its own title.
            if (subLink == null)
                return;
            var routeValues = new Dictionary<string, string>(2);
            if (IsActive(context, viewDataContainer, routeCollection))
                routeValues.Add("class", "active refresh-language");
            else
                routeValues.Add("class", "refresh-language");
            routeValues.Add("value", Value);
            var result = ActionLink(subLink.Routes, routeValues);
            context.Writer.Write(result);
        }

        public override void Parse(XElement element)
        {
            // NodeType is set before base.Parse so that the ParsePriority and ParseText overrides,
            // which depend on it, see the right kind when they are called.
            NodeType = GetNodeType(element);
            base.Parse(element);
            Links = ParseLinks(element);
        }

        protected override int ParsePriority(IDictionary<string, string> attributes)
        {
            // An addToGroup element only carries links, so its priority is 0 and it has no text.
            // The target group keeps its own priority and text.
            if (NodeType == LinkGroupNodeType.ExtendExistingGroup)
                return 0;
            return base.ParsePriority(attributes);
        }

        protected override string ParseText(IDictionary<string, string> attributes)
        {
            if (NodeType == LinkGroupNodeType.ExtendExistingGroup)
                return null;
            return base.ParseText(attributes);
        }
    }
}
