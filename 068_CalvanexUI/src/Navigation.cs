/*
 * Builds the site's navigation tree from registered link groups and renders it as HTML. GetGroups
 * merges every "addToGroup" item into the "linkGroup" item of the same name and orders the result
 * by descending Priority. The result sits behind a Lazy, so the merge runs on first use and Reset
 * starts it over. Render writes one entry per visible group. RenderSubNavigation writes the links
 * of the group that holds the current route. GetFirstLink picks a default landing link for a set
 * of roles.
 */
using Calvanex.Core;
using Calvanex.Core.Extensibility;
using Calvanex.Core.Web;
using JALNOTIX.Core;
using System.Collections.Generic;
using System.Linq;
using System.Web.Routing;
using System.Web.Mvc;
using System;

namespace Calvanex.UI
{
    public class Navigation : ExtensionContainer<NavigationLinkGroup>, IRenderable
    {
        private Lazy<IEnumerable<NavigationLinkGroup>> _groups;
        
        public Navigation()
        {
            // Deferring GetGroups until first access lets all extensions register before the merge
            // runs.
            _groups = new Lazy<IEnumerable<NavigationLinkGroup>>(() => GetGroups());
        }
        
        public override NavigationLinkGroup CreateExtension(string extensionType, IModule module)
        {
            return new NavigationLinkGroup(module);
        }

        public override void Reset()
        {
            base.Reset();
            // A fresh Lazy forces the next access to merge the current Items again.
            _groups = new Lazy<IEnumerable<NavigationLinkGroup>>(() => GetGroups());
        }

        protected virtual IEnumerable<NavigationLinkGroup> GetGroups()
        {
            // Two new groups with the same Name make ToDictionary throw.
            var createdGroups = Items.Where(i => i.NodeType == LinkGroupNodeType.NewGroup)
                .ToDictionary(k => k.Name, v => v);
            foreach (var group in Items.Where(i => i.NodeType == LinkGroupNodeType.ExtendExistingGroup))
            {
                NavigationLinkGroup item;
                // An addToGroup item that names no existing linkGroup aborts the whole build.
                if (!createdGroups.TryGetValue(group.Name, out item))
                    throw new InvalidOperationException("no such group " + group.Name);
                // The extension's links are appended to the target group's own Links list, so the
                // merge changes that group in place.
                foreach (var link in group.Links)
                    item.Links.Add(link);
            }
            return createdGroups.Values.OrderByDescending(i => i.Priority);
        }

        public virtual NavigationLink GetFirstLink(string[] roles)
        {
            // Groups are in descending Priority order, so LastOrDefault takes the lowest-priority
            // group that the roles allow and that has links.
            var activeGroup =
                _groups.Value.Where(i => i.IsAllowedByRole(roles)).LastOrDefault(i => i.Links.Count > 0);
            if (activeGroup == null)
                return null;
            // Within that group, the link with the smallest Priority that passes its condition and
            // the role check wins. The result is null if none qualifies.
            var activeLink =
                activeGroup.Links.OrderBy(l => l.Priority)
                    .FirstOrDefault(i => i.IsAllowedByCondidtion() && i.IsAllowedByRole(roles));
            return activeLink;
        }

        public virtual void RenderSubNavigation(ViewContext context, IViewDataContainer viewDataContainer,
            RouteCollection routeCollection)
        {
            var userRoles = RolesHelper.GetCurrentUserRoles(context);
            // The wrapper div and its hidden left and right scroll anchors are written even when
            // no group is active.
            context.Writer.Write("<div class=\"links\">");
            context.Writer.Write("<a id=\"left-scroll-links\" href='#' class=\"hidden\">&laquo;</a>");
            // The first group, by descending priority, that has a link matching the current route
            // supplies the sub-links.
            var activeGroup = _groups.Value.FirstOrDefault(i => i.IsActive(context, viewDataContainer, routeCollection));
            if (activeGroup != null)
            {
                var availableLinks = activeGroup.Links
                    .Where(i => i.IsAllowedByCondidtion() && i.IsAllowedByRole(userRoles)).OrderBy(l => l.Priority);
                foreach (var link in availableLinks)
                    link.RenderLink(context, viewDataContainer, routeCollection, userRoles);
            }
            context.Writer.Write("<a id=\"right-scroll-links\" href='#' class=\"hidden\">&raquo;</a>");
            context.Writer.Write("</div>");
        }

        public virtual void Render(ViewContext context, IViewDataContainer viewDataContainer,
            RouteCollection routeCollection, IDictionary<string, object> args)
        {
            var userRoles = RolesHelper.GetCurrentUserRoles(context);
            // Each visible group renders as a single anchor. That anchor points at the group's
            // first allowed link, as chosen in NavigationLinkGroup.RenderLink.
            var availableGroups = _groups.Value.Where(i => i.IsAllowedByCondidtion() && i.IsAllowedByRole(userRoles));
            foreach (var group in availableGroups)
                group.RenderLink(context, viewDataContainer, routeCollection, userRoles);
        }
    }
}
