/*
 * Holds the controller types of one MVC area and resolves a controller name to its type. Routes
 * default to RouteTable.Routes, and a plugin area takes every exported plugin type with the
 * Controller suffix that is assignable to IController. Lookups go through a case-insensitive cache
 * that also stores misses, and RegisterControllers clears it on each addition.
 */
using System;
using System.Collections.Generic;
using System.Web.Routing;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Mvc;


namespace Calvanex.Core.Routing
{
    public class CalvanexArea
    {
        private const string ControllerPostfix = "Controller";

        private IList<Type> _controllers;

        private IDictionary<string, Type> _cache;

        public CalvanexArea(string name) : this(name, null, null) { }

        public CalvanexArea(PluginModule plugin) : this(plugin, null) { }

        public CalvanexArea(string name, RouteCollection routes, IEnumerable<Type> controllers)
        {
            Context = new AreaRegistrationContext(name, routes ?? RouteTable.Routes);
            _controllers = new List<Type>(controllers ?? Enumerable.Empty<Type>());
            // Controllers is a read-only view over the same list, so later registrations show
            // through it.
            Controllers = new System.Collections.ObjectModel.ReadOnlyCollection<Type>(_controllers);
            _cache = new Dictionary<string, Type>(StringComparer.InvariantCultureIgnoreCase);
        }

        public CalvanexArea(PluginModule plugin, RouteCollection routes) : 
            this(plugin.PluginName, routes, plugin.Context.Assembly.GetExportedTypes().Where(t => t.Name.EndsWith(ControllerPostfix) && typeof(IController).IsAssignableFrom(t))) { }

        public AreaRegistrationContext Context { get; private set; }

        public IEnumerable<Type> Controllers { get; private set; }

        public void RegisterControllers(params Type[] controllerTypes)
        {
            foreach (var t in controllerTypes)
            {
                if (!typeof(IController).IsAssignableFrom(t))
                    throw new ArgumentException("Each element should inherit from IController", "controllerTypes");
                _controllers.Add(t);
                // Clearing drops cached misses too, so a name that found nothing before can now
                // resolve.
                _cache.Clear();
            }
        }

        public static string GetControllerNameByType(Type type)
        {
            // HomeController gives Home; a name without the suffix is returned unchanged.
            return type.Name.EndsWith(ControllerPostfix) ? type.Name.Substring(0, type.Name.Length - ControllerPostfix.Length) : type.Name;
        }

        protected virtual bool ControllerHasName(Type type, string name)
        {
            return GetControllerNameByType(type).Equals(name, StringComparison.InvariantCultureIgnoreCase);
        }

		protected virtual Type FindController(string name)
		{
			// With duplicate names, the controller registered last wins.
			return _controllers.LastOrDefault(t => ControllerHasName(t, name));
		}

		///<summary>
		/// Find controller type by name
		///</summary>
		public virtual Type GetControllerType(string name)
		{
			Type controller = null;
			if (_cache.TryGetValue(name, out controller))
				return controller;

			controller = FindController(name);
			// A null result is cached as well, so a missing name is searched only once until the
			// next registration.
			_cache[name] = controller;

			return controller;
		}
    }
}
