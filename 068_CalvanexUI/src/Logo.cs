/*
 * Chooses which logo partial view to render, based on the module that owns the controller handling
 * the request. Candidate LogoExtension items are ranked by Force. The first item that applies to
 * all modules or lists the module's name wins. Render then renders the partial view named after
 * that item, or writes nothing when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using Calvanex.Core;
using Calvanex.Core.Extensibility;
using JALNOTIX.Core;

namespace Calvanex.UI
{
	public class Logo : ExtensionContainer<LogoExtension>, IRenderable
	{
		private IDictionary<Type, LogoExtension> _extensionCache;

		public Logo() : base()
		{
			_extensionCache = new Dictionary<Type, LogoExtension>();
		}

		public override LogoExtension CreateExtension(string alias, IModule module)
		{
			return new LogoExtension();
		}

		/// <summary>
		/// Получает хелпер для рендеринга в зависимости от типа контейнера
		/// </summary>
		/// <param name="viewDataContainer">Контейнер представления</param>
		protected virtual HtmlHelper GetHtmlHelper(IViewDataContainer viewDataContainer)
		{
			// Only these three view types are recognized; any other container yields null.
			if (viewDataContainer is ViewPage)
				return ((ViewPage)viewDataContainer).Html;
			if (viewDataContainer is ViewUserControl)
				return ((ViewUserControl)viewDataContainer).Html;
			if (viewDataContainer is ViewMasterPage)
				return ((ViewMasterPage)viewDataContainer).Html;
			return null;
		}

		protected virtual LogoExtension FindItem(ViewContext context)
		{
			var type = context.Controller.GetType();
			LogoExtension item;
			if (!_extensionCache.TryGetValue(type, out item))
			{
				var module = LocalContext.GetModule(type.Assembly);

				var pluginModule = module as PluginModule;
				// Plugin modules are matched by their plugin name, other modules by their context
				// name.
				var moduleName = pluginModule != null ? pluginModule.PluginName : module.Context.Name;

				// OrderByDescending is stable, so among items with equal Force the earlier one in
				// Items wins.
				var items = Items.OrderByDescending(y => y.Force);

				item = items.FirstOrDefault(i => i.ApplyToAll || i.Modules.Contains(moduleName));
			}
			return item;
		}

		/// <summary>
		/// Выполнить рендеринг
		/// </summary>
		/// <param name="context">Контекст представления</param>
		/// <param name="viewDataContainer">Контейнер представления</param>
		/// <param name="routeCollection">Коллекция маршрутов</param>
		/// <param name="args">Аргументы</param>
		public void Render(ViewContext context, IViewDataContainer viewDataContainer, RouteCollection routeCollection, IDictionary<string, object> args)
		{
			var item = FindItem(context);
			if (item != null)
			{
				var html = GetHtmlHelper(viewDataContainer);
				html.RenderPartial(item.Name);
			}
		}
	}
}
