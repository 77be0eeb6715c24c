/*
 * Renders a flat row of navigation links that modules contribute as FlatNavigationLink extensions.
 * Render filters the links by the current user's roles when role management is enabled. It then
 * takes the active link name from the "ActiveLink" argument, or else from the first visible link,
 * and stores it in ActiveLinkName. Finally it asks each link to write itself. Each link compares
 * its Name with ActiveLinkName, so the property must be set before any link renders.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core.Extensibility;

using System.Web.Routing;
using System.Web.Mvc;
using System.Web.Security;
using JALNOTIX.Core;

namespace Calvanex.UI {
    /// <summary>
    /// Верхнее меню для вкладки SubNavigation
    /// </summary>
    public class FlatNavigation:ExtensionContainer<FlatNavigationLink>,IRenderable {
        public FlatNavigation() {

        }

        public string ActiveLinkName { get; private set; }

        public override FlatNavigationLink CreateExtension(string alias,IModule module) {
            return new FlatNavigationLink(module, this);
        }

        public void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, IDictionary<string, object> args) {
            IEnumerable<FlatNavigationLink> items = Items;
            // Without role management every link is rendered and no role lookup is made.
            if(Roles.Enabled) {
                string[] userRoles = Roles.GetRolesForUser(context.HttpContext.User.Identity.Name);
                items = Items.Where(i => i.IsAllowedByRole(userRoles)).ToList();
            }

            object activeLinkValue;
            // With no ActiveLink argument the first visible link becomes active. With no visible
            // links the value is null, and no link matches it.
            if(!args.TryGetValue("ActiveLink", out activeLinkValue))
                activeLinkValue = items.Select(i => i.Name).FirstOrDefault();

            // Direct cast, so an ActiveLink argument that is not a string throws
            // InvalidCastException.
            ActiveLinkName = (string)activeLinkValue;

            foreach(FlatNavigationLink item in items)
                item.RenderLink(context, viewDataContainer, routeCollection);
        }
    }
}
