/*
 * Picks one header partial view for the current controller's module and renders it. FindItem finds
 * the module that owns the controller's assembly and takes its name: the plugin name for a
 * PluginModule, otherwise the module context name. It then selects among the registered
 * HeaderExtension items. Render asks FindItem for an item and, when one applies, renders the
 * partial view named by that item through the page's HtmlHelper.
 */
using Calvanex.Core;
using Calvanex.Core.Extensibility;
using Calvanex.Core.Web;
using JALNOTIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace Calvanex.UI
{
    public class Header : ExtensionContainer<HeaderExtension>, IRenderable
    {
        private IDictionary<Type, HeaderExtension> _extensionCache;

        public Header()
        {
            _extensionCache = new Dictionary<Type, HeaderExtension>();
        }

        public override HeaderExtension CreateExtension(string alias, IModule module)
        {
            return new HeaderExtension();
        }

        /// <summary>
        /// Only ViewPage, ViewUserControl and ViewMasterPage yield a helper; any other container
        /// gives null.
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
        /// Checks _extensionCache by controller type before computing a match from Items.
        /// </summary>
        protected virtual HeaderExtension FindItem(ViewContext context)
        {
            Type type = context.Controller.GetType();
            HeaderExtension item;
            if (!_extensionCache.TryGetValue(type, out item))
            {
                var module = LocalContext.GetModule(type.Assembly);
                string moduleName = (module is PluginModule) ? ((PluginModule)module).PluginName : module.Context.Name;
                // Items are sorted by descending Force, and equal Force keeps the original order.
                // The first item that applies to all modules or lists moduleName is chosen.
                item = Items.OrderByDescending(i => i.Force)
                    .FirstOrDefault(i => (i.ApplyToAll || i.Modules.Contains(moduleName)));
            }
            return item;
        }

        public void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection,
            IDictionary<string, object> args)
        {
            var item = FindItem(context);
            // When no header applies to the module, nothing is written.
            if (item != null)
            {
                var htmlHelper = GetHtmlHelper(viewDataContainer);
                htmlHelper.RenderPartial(item.Name);
            }
        }
    }
}
