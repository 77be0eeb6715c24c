/*
 * Picks one footer partial view for the current controller's module and renders it. FindItem finds
 * the module that owns the controller's assembly and reduces it to a name: the plugin name for a
 * PluginModule, otherwise the module context name. It then chooses among the registered
 * FooterExtension items. Render asks FindItem for an item and, if one matches, renders the partial
 * view named by that item through the page's HtmlHelper.
 */
using Calvanex.Core;
using Calvanex.Core.Extensibility;
using Calvanex.Core.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace Calvanex.UI
{
    public class Footer : ExtensionContainer<FooterExtension>, IRenderable
    {
        private IDictionary<Type, FooterExtension> _extensionCache;

        public Footer()
        {
            _extensionCache = new Dictionary<Type, FooterExtension>();
        }

        public override FooterExtension CreateExtension(string alias, JALNOTIX.Core.IModule module)
        {
            return new FooterExtension();
        }

        /// <summary>
        /// Only ViewPage, ViewUserControl and ViewMasterPage expose an Html helper here; any other
        /// container yields null.
        /// </summary>
        protected virtual HtmlHelper GetHtmlHelper(IViewDataContainer viewDataContainer)
        {
            ViewPage webViewPage = viewDataContainer as ViewPage;
            if (webViewPage != null)
            {
                return webViewPage.Html;
            }
            ViewUserControl webViewUserControl = viewDataContainer as ViewUserControl;
            if (webViewUserControl != null)
            {
                return webViewUserControl.Html;
            }
            ViewMasterPage webViewMasterPage = viewDataContainer as ViewMasterPage;
            if (webViewMasterPage != null)
            {
                return webViewMasterPage.Html;
            }
            return null;
        }

        /// <summary>
        /// Looks up the controller type in _extensionCache first; on a miss it computes a match
        /// from Items.
        /// </summary>
        protected virtual FooterExtension FindItem(ViewContext context)
        {
            Type type = context.Controller.GetType();
            FooterExtension item;
            if (!_extensionCache.TryGetValue(type, out item))
            {
                var module = JALNOTIX.Core.LocalContext.GetModule(type.Assembly);
                string moduleName = (module is PluginModule) ? ((PluginModule)module).PluginName : module.Context.Name;
                // The highest Force wins, and ties keep registration order. For example, with a
                // "*" item at Force 0 and a "Shop" item at Force 5, Shop controllers get the Force
                // 5 item and all others get the "*" item.
                item = Items.OrderByDescending(i => i.Force)
                    .FirstOrDefault(i => (i.ApplyToAll || i.Modules.Contains(moduleName)));
            }
            return item;
        }

        public void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection,
            IDictionary<string, object> args)
        {
            var item = FindItem(context);
            // With no matching extension the footer renders nothing.
            if (item != null)
            {
                var htmlHelper = GetHtmlHelper(viewDataContainer);
                htmlHelper.RenderPartial(item.Name);
            }
        }
    }
}
