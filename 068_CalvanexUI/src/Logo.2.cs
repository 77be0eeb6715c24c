/*
 * Renders the logo partial view chosen for the module that owns the current controller. Modules
 * contribute LogoExtension entries. FindItem maps the controller's assembly to a module name: the
 * plugin name for plugin modules, otherwise the module context's name. It then picks the
 * highest-Force entry that applies to all modules or lists that name. Render draws the partial
 * view named by that entry, or nothing if none matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calvanex.Core;
using Calvanex.Core.Extensibility;
using System.Web.Mvc.Html;
using System.Web.Mvc;
using System.Web.Routing;
using JALNOTIX.Core;
using System.Reflection;

namespace Calvanex.UI {
    /// <summary>
    /// Логотип
    /// </summary>
    public class Logo:ExtensionContainer<LogoExtension>,IRenderable  {

        /// <summary>
        /// Lookup of chosen entries by controller type, consulted before searching Items.
        /// </summary>
        IDictionary<Type,LogoExtension> _extensionCache;
        public Logo() {
            _extensionCache = new Dictionary<Type,LogoExtension>();
        }

        public override LogoExtension CreateExtension(string alias,IModule module) {
            return new LogoExtension();
        }

        /// <summary>
        /// Takes the Html helper from a view page, user control or master page; any other container
        /// yields null.
        /// </summary>
        protected virtual HtmlHelper GetHtmlHelper(IViewDataContainer viewDataContainer) {
            if(viewDataContainer is ViewPage) {
                return ((ViewPage)viewDataContainer).Html;
            }
            if(viewDataContainer is ViewUserControl) {
                return ((ViewUserControl)viewDataContainer).Html;
            }
            if(viewDataContainer is ViewMasterPage) {
                return ((ViewMasterPage)viewDataContainer).Html;
            }
            return null;
         }

        protected virtual LogoExtension FindItem(ViewContext context) {
            Type currentType = context.Controller.GetType();
            LogoExtension item;
            if(!_extensionCache.TryGetValue(currentType,out item)) {
                IModule currentModule = LocalContext.GetModule(currentType.Assembly);
                PluginModule pluginModule = currentModule as PluginModule;
                string moduleName = pluginModule != null ? pluginModule.PluginName : currentModule.Context.Name;
                // OrderByDescending is stable, so among equal Force values the earlier item wins.
                // Example: a Force 5 entry for "Sales" and a Force 0 entry with "*" give the Force
                // 5 entry for Sales controllers, and the "*" entry elsewhere.
                item = Items.OrderByDescending(i => i.Force).FirstOrDefault(i => i.ApplyToAll || i.Modules.Contains(moduleName));
            }
            return item;
        }

        public void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, IDictionary<string, object> args) {
            LogoExtension item = FindItem(context);
            if(item != null) {
                HtmlHelper helper = GetHtmlHelper(viewDataContainer);
                // The entry's Name is the partial view name passed to RenderPartial.
                helper.RenderPartial(item.Name);
            }
        }
    }
}
