/*
 * Renders a single-level menu of FlatNavigationLink extensions. When role management is enabled,
 * items are filtered by the current user's roles. The active link name and the per-link CSS
 * classes are then taken from the render arguments, and each link writes itself. Links read
 * ActiveLinkName and CostumStyle back from this container while rendering, so both are set before
 * the loop and keep their values until the next Render call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core.Extensibility;
using Calvanex.Core.Web;
using JALNOTIX.Core;

namespace Calvanex.UI
{
    /// <summary>
    /// Одноуровневая навигация
    /// </summary>
    public class FlatNavigation : ExtensionContainer<FlatNavigationLink>, IRenderable
    {

        public string ActiveLinkName { get; private set; }

        public IDictionary<string, string> CostumStyle { get; private set; }

        /// <summary>
        /// Создает экземпляр одноуровневой навигации
        /// </summary>
        public FlatNavigation()
            : base()
        {
        }

        /// <summary>
        /// Создает расширение
        /// </summary>
        /// <param name="alias">Псевдоним</param>
        /// <param name="module">Модуль-владелец</param>
        public override FlatNavigationLink CreateExtension(string alias, IModule module)
        {
            // The alias is ignored; each link keeps a reference to this container so it can read
            // the active name and styles that Render sets.
            return new FlatNavigationLink(module, this);
        }

        /// <summary>
        /// Рендерит навигацию
        /// </summary>
        /// <param name="context">Контекст представления</param>
        /// <param name="viewDataContainer">Контейнер представления</param>
        /// <param name="routeCollection">Коллекция маршрутов</param>
        /// <param name="args">Аргументы</param>
        public void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection,
                           IDictionary<string, object> args)
        {
            // Stays empty when roles are disabled, so links receive no roles and every item is
            // rendered.
            string[] userRoles = new string[]{ };
            IEnumerable<FlatNavigationLink> items = Items;

            if (System.Web.Security.Roles.Enabled)
            {
                userRoles = RolesHelper.GetCurrentUserRoles(context);
                items = Items.Where(i => i.IsAllowedByRole(userRoles)).ToList();
            }

            object activeLink;
            if (!args.TryGetValue("ActiveLink", out activeLink))
                activeLink = items.Select(i => i.Name).FirstOrDefault();
            object costumStyle;
            if (!args.TryGetValue("CostumStyle", out costumStyle))
                costumStyle = null;
            ActiveLinkName = (string)activeLink;
            // A supplied CostumStyle value must be a Dictionary<string, string> or null, otherwise
            // this cast throws.
            CostumStyle = (Dictionary<string, string>)costumStyle;
            foreach (var link in items)
                link.RenderLink(context, viewDataContainer, routeCollection, userRoles);
        }
    }
}
