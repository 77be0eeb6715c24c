/*
 * Builds the top menu from NavigationLinkGroup extensions contributed by modules. linkGroup
 * entries define groups, and addToGroup entries append their links to the group with the same
 * name. The merged list, ordered by descending Priority, is built on first use through a Lazy
 * field. Render uses it to write one link per group the user's roles allow, RenderSubNavigation
 * writes the links of the active group, and GetFirstLink picks a start link.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calvanex.Core.Extensibility;

using System.Web.Routing;
using System.Web.Mvc;
using JALNOTIX.Core;
using System.Web.Security;

namespace Calvanex.UI {
    /// <summary>
    /// Пункты верхнего меню
    /// </summary>
    public class Navigation:ExtensionContainer<NavigationLinkGroup>,IRenderable {

        /// <summary>
        /// The merge runs once, on first access. Items added later are not seen, and links are not
        /// appended to a group a second time.
        /// </summary>
        private Lazy<IEnumerable<NavigationLinkGroup>> _groups;

        public Navigation() {
            _groups = new Lazy<IEnumerable<NavigationLinkGroup>>(() => GetGroups());
        }
        public override NavigationLinkGroup CreateExtension(string extensionType, IModule module) {
            return new NavigationLinkGroup(module);
        }

        /// <summary>
        /// формируем группы, объединяем группы для одного имени
        /// </summary>
        protected virtual IEnumerable<NavigationLinkGroup> GetGroups() {

            // Only defining groups form the result; a duplicate group name makes ToDictionary
            // throw ArgumentException.
            Dictionary<string, NavigationLinkGroup> _groups = Items.Where(i => i.NodeType == LinkGroupNodeType.NewGroup)
                            .ToDictionary(k => k.Name, v => v);

            foreach(var property in Items.Where(i => i.NodeType == LinkGroupNodeType.ExtendExistingGroup)) {
                NavigationLinkGroup linkGroup;
                // An addToGroup naming an unknown group throws on first use of the groups. Its
                // links are added to the defining group's own Links list.
                if(!_groups.TryGetValue(property.Name, out linkGroup))
                    throw new InvalidOperationException("no such group " + property.Name);

                foreach(NavigationLink link in property.Links)
                    linkGroup.Links.Add(link);
            }
            // Higher Priority first. The result is a deferred query over the merged dictionary and
            // is sorted again each time it is enumerated.
            var sorted = _groups.Values.OrderByDescending(i => i.Priority);
            return sorted;
        }


        /// <summary>
        /// получить первую ссылку, учитывая роли
        /// </summary>
        public virtual NavigationLink GetFirstLink(string[] roles) {
            // Groups are in descending Priority, so LastOrDefault takes the allowed, non-empty
            // group with the lowest Priority value: with priorities 10 and 1, the group with 1.
            // The result is null if that group holds no link the roles allow, even when other
            // groups do.
            NavigationLinkGroup group = _groups.Value.Where(i => i.IsAllowedByRole(roles)).LastOrDefault(i => i.Links.Count > 0);
            if(group == null)
                return null;

            // Inside the group, the allowed link with the lowest Priority value is chosen.
            NavigationLink link = group.Links.OrderBy(l => l.Priority).FirstOrDefault(i => i.IsAllowedByRole(roles));
            return link;

        }

        /// <summary>
        /// отрендерить ссылки для второго меню (sub_menu)
        /// </summary>
        public virtual void RenderSubNavigation(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection) {
            string[] userRoles = Roles.GetRolesForUser(context.HttpContext.User.Identity.Name);

            context.Writer.Write("<div class=\"links\">");

            // The first active group in descending Priority order supplies the sub-menu. With no
            // active group, only the empty wrapper div is written.
            NavigationLinkGroup items = _groups.Value.FirstOrDefault(i => i.IsActive(context, viewDataContainer, routeCollection));
            if(items != null) {
                // Sub-menu links are filtered by role and sorted by ascending Priority.
                IOrderedEnumerable<NavigationLink> collection = items.Links.Where(i => i.IsAllowedByRole(userRoles)).OrderBy(l => l.Priority);
                foreach(NavigationLink renderable in collection)
                    renderable.RenderLink(context, viewDataContainer, routeCollection);
            }

            context.Writer.Write("</div>");
        }

        public virtual void Render(ViewContext context, IViewDataContainer viewDataContainer, System.Web.Routing.RouteCollection routeCollection, IDictionary<string, object> args) {
            string[] userRoles = Roles.GetRolesForUser(context.HttpContext.User.Identity.Name);

            // Each allowed group renders as a single anchor, in descending Priority order.
            var collection = _groups.Value.Where(i => i.IsAllowedByRole(userRoles));

            foreach(NavigationLinkGroup renderable in collection)
                renderable.RenderLink(context, viewDataContainer, routeCollection);
        }
    }
}
