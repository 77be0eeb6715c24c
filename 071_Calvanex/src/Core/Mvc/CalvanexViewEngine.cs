/*
 * Resolves and renders MVC views that exist only as precompiled types in
 * CalvanexApplication.PrecompiledData, and supplies a controller factory that looks controllers up
 * per area. FindView and FindPartialView ask CalvanexViewSeeker to turn a view name into a virtual
 * path. The seeker fills its location templates with the view name, the controller name and the
 * controller's assembly name, and keeps the first path present in the precompiled table. The
 * engine wraps that path in a CalvanexCompiledView. At render time the view looks the same path up
 * again, creates the page through the activator, and hands it the master path and the view data.
 * Seeker results are cached under keys built from a prefix, the name and assembly:controller.
 */
namespace Calvanex.Core.Mvc
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Routing;

    #region IViewEngine
    /// <summary>
    /// View engine
    /// </summary>
    public class CalvanexViewEngine : IViewEngine
    {
        #region Константы и переменные
        private IViewPageActivator _viewPageActivator;
        /// <summary>
        /// One seeker per engine; its constructor picks a real or a null location cache depending
        /// on whether an HTTP context exists when the engine is built.
        /// </summary>
        private CalvanexViewSeeker _viewSeeker;
        #endregion

        #region .ctor
        public CalvanexViewEngine()
        {
            _viewPageActivator = new DefaultViewPageActivator();
            _viewSeeker = new CalvanexViewSeeker();
        }
        #endregion

        #region Реализация IViewEngine
        public ViewEngineResult FindPartialView(ControllerContext controllerContext, string partialViewName, bool useCache)
        {
            // Collects every candidate path the seeker tried, so MVC can list them in its
            // view-not-found error.
            List<string> searched = new List<string>();
            string controlPath = _viewSeeker.SeekPartialView(controllerContext, partialViewName, useCache, searched);

            if (string.IsNullOrEmpty(controlPath))
                return new ViewEngineResult(searched);

            // Partial views never get a master, so null is passed as the master path.
            CalvanexCompiledView view = new CalvanexCompiledView(controllerContext, controlPath, null, _viewPageActivator);

            return new ViewEngineResult(view, this);
        }

        /// <summary>
        /// Поиск View и Master
        /// </summary>
        public ViewEngineResult FindView(ControllerContext controllerContext, string viewName, string masterName, bool useCache)
        {
            // Поиск View
            List<string> searched = new List<string>();
            string viewPath = _viewSeeker.SeekView(controllerContext, viewName, useCache, searched);

            // Поиск Master
            string masterPath = _viewSeeker.SeekMaster(controllerContext, masterName, useCache, searched);

            // Возвращаем ошибку или ответ
            if (string.IsNullOrEmpty(viewPath) || (string.IsNullOrEmpty(masterPath) && !string.IsNullOrEmpty(masterName)))
                return new ViewEngineResult(searched);

            // Reached only when the view was found and either a master was found or none was
            // requested; an empty masterName makes SeekMaster return null, which is accepted here.
            CalvanexCompiledView view = new CalvanexCompiledView(controllerContext, viewPath, masterPath, _viewPageActivator);

            return new ViewEngineResult(view, this);
        }

        /// <summary>
        /// Освободить View
        /// </summary>
        public void ReleaseView(ControllerContext controllerContext, IView view)
        {
            // Освобождаем ресурсы, если View IDisposable
            var disposable = view as IDisposable;
            // Only views that implement IDisposable need releasing; the compiled view defined here
            // does not, so for it this does nothing.
            if (disposable != null)
                disposable.Dispose();
        }
        #endregion
    }

    /// <summary>
    /// Контроллер фабрики
    /// </summary>
    public class CalvanexControllerFactory : DefaultControllerFactory, Calvanex.Domain.Exam.Auth.ITypeProviderControllerFactory
    {
        /// <summary>
        /// The explicit interface implementation exposes the protected area-aware lookup to callers
        /// that hold the factory through the domain interface.
        /// </summary>
        Type Calvanex.Domain.Exam.Auth.ITypeProviderControllerFactory.GetControllerType(RequestContext requestContext, string controllerName)
        {
            return GetControllerType(requestContext, controllerName);
        }

        protected override Type GetControllerType(RequestContext requestContext, string controllerName)
        {
            Type resType = null;
            // Controller lookup works only while a CalvanexModule is executing; any other module
            // type throws.
            var curModule = JALNOTIX.Core.PContext.ExecutingModule as CalvanexModule;

            if (curModule == null)
                throw new InvalidOperationException("Execution module must be CalvanexModule");

            // The area comes from the route data's tokens first, then from the route values.
            string area = (string)requestContext.RouteData.DataTokens["area"] ?? (string)requestContext.RouteData.Values["area"];

            #region Hack - because context of route is BlogArea, but DataTokens are empty
            Route route = requestContext.RouteData.Route as Route;
            // If both are missing, the Route object's own DataTokens are consulted, which covers
            // routes whose RouteData tokens are empty.
            if (area == null && route != null && route.DataTokens != null)
            {
                area = (string)route.DataTokens["area"];
            }
            #endregion

            if(string.IsNullOrEmpty(area))
            {
                // A missing or empty area falls back to the "*" entry of AreasTable, so a route
                // without an area resolves its controllers from the "*" area.
                area = "*";
            }

            Routing.CalvanexArea currentArea;
            // An unknown area key leaves resType null, and returning null makes
            // DefaultControllerFactory treat the controller as not found.
            if (AreasTable.Areas.TryGetValue(area, out currentArea))
            {
                resType = currentArea.GetControllerType(controllerName);
            }

            if (resType != null)
                return resType;

            return null;
        }

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            var controller = base.GetControllerInstance(requestContext, controllerType);
            var mvcController = controller as Controller;
            if (mvcController == null) return controller;

            // Every MVC controller gets a TempData provider that loads an empty dictionary and
            // discards saves, so TempData never carries over between requests and the
            // session-based default provider is not used.
            mvcController.TempDataProvider = new FakeTempDataProvider();

            return controller;
        }

        #region FakeTempDataProvider
        private class FakeTempDataProvider : ITempDataProvider
        {
            #region ITempDataProvider Members

            public IDictionary<string, object> LoadTempData(ControllerContext controllerContext)
            {
                return new Dictionary<string, object>();
            }

            public void SaveTempData(ControllerContext controllerContext, IDictionary<string, object> values)
            {
            }

            #endregion
        }
        #endregion
    }
    #endregion

    #region DefaultViewPageActivator
    internal class DefaultViewPageActivator : IViewPageActivator
    {
        public object Create(ControllerContext controllerContext, Type type)
        {
            // Prefers an instance from the registered dependency resolver and falls back to the
            // type's public parameterless constructor.
            return DependencyResolver.Current.GetService(type) ?? Activator.CreateInstance(type);
        }
    }
    #endregion

    /// <summary>
    /// Компилированная View
    /// </summary>
    public class CalvanexCompiledView : IView
    {
        #region Константы и переменные
        private IViewPageActivator _viewPageActivator;
        private ControllerContext _controllerContext;
        private string _masterPath;
        #endregion

        #region .ctor
        /// <summary>
        /// viewPageActivator is optional; null falls back to the default activator.
        /// </summary>
        public CalvanexCompiledView(ControllerContext controllerContext, string viewPath, string masterPath, IViewPageActivator viewPageActivator = null)
        {
            VirtualPath = viewPath;
            _controllerContext = controllerContext;
            _masterPath = masterPath;
            _viewPageActivator = viewPageActivator ?? new DefaultViewPageActivator();
        }
        #endregion

        #region Реализация IView
        public string VirtualPath { get; private set; }

        public void Render(ViewContext viewContext, TextWriter writer)
        {
            object viewPage = null;
            Type viewType = null;

            // As in controller lookup, rendering requires the executing module to be a
            // CalvanexModule.
            var curModule = JALNOTIX.Core.PContext.ExecutingModule as CalvanexModule;

            if (curModule == null)
                throw new InvalidOperationException("Execution module must be CalvanexModule");

            // A path missing from the precompiled table leaves viewPage null, which is reported as
            // a 404; the message shows only the text after the last ':'.
            if (CalvanexApplication.PrecompiledData.TryGetValue(VirtualPath, out viewType))
                viewPage = _viewPageActivator.Create(_controllerContext, viewType);

            if (viewPage == null)
                throw new HttpException(404, "The file '" + VirtualPath.Split(':').Last() + "' does not exist.");

            // Full pages take the master path and render themselves, user controls must have no
            // master, and any other type is rejected.
            var viewPageControl = viewPage as ViewPage;
            if (viewPageControl != null)
            {
                if (!string.IsNullOrEmpty(_masterPath))
                    viewPageControl.MasterLocation = _masterPath;

                viewPageControl.ViewData = viewContext.ViewData;
                viewPageControl.RenderView(viewContext);
            }
            else
            {
                var partialPageControl = viewPage as ViewUserControl;
                if (partialPageControl != null)
                {
                    if (!string.IsNullOrEmpty(_masterPath))
                        throw new InvalidOperationException("User control can't have master");

                    partialPageControl.ViewData = viewContext.ViewData;
                    partialPageControl.RenderView(viewContext);
                }
                else
                    throw new InvalidOperationException("Wrong view base type");

            }
        }
        #endregion
    }

    #region CalvanexViewSeeker
    /// <summary>
    /// Класс, занимающийся поиском View и Master
    /// </summary>
    public class CalvanexViewSeeker
    {
        #region Константы и переменные
        private static readonly string[] _masterLocations;
        private static readonly string[] _viewLocations;
        private static readonly string[] _controlLocations;
        /// <summary>
        /// Reference to the application's precompiled path-to-type table, taken once in the static
        /// constructor; entries are matched by exact virtual path.
        /// </summary>
        private static readonly IDictionary<string, Type> _precompiledData;
        private IViewLocationCache _viewLocationCache;

        private const string MasterCacheKeyPrefix = "Master";
        private const string PartialCacheKeyPrefix = "Partial";
        private const string ViewCacheKeyPrefix = "View";
        #endregion

        #region .ctor
        static CalvanexViewSeeker()
        {
            // Placeholders: {0} view name, {1} controller name, {2} controller assembly name; the
            // array order is the search order, so a controller-specific file beats Shared, which
            // beats Private.
            _viewLocations = new[]
            {
		        "/{2}/Views/{1}/{0}.aspx",
                "/Views/Shared/{0}.aspx",
                "/{2}/Views/Private/{0}.aspx"
            };

            _controlLocations = new[]
            {
		        "/{2}/Views/{1}/{0}.ascx",
                "/Views/Shared/{0}.ascx",
                "/{2}/Views/Private/{0}.ascx"
            };

            _masterLocations = new[]
            {
		        "/{2}/Views/{1}/{0}.master",
                "/Views/Shared/{0}.master",
                "/{2}/Views/Private/{0}.master"
            };

            _precompiledData = CalvanexApplication.PrecompiledData;
        }

        public CalvanexViewSeeker()
        {
            // Without an HTTP context at construction time, the null cache is used, so nothing is
            // stored or found.
            _viewLocationCache = HttpContext.Current != null ? new DefaultViewLocationCache() : DefaultViewLocationCache.Null;
        }
        #endregion

        #region Методы
        public string SeekView(ControllerContext controllerContext, string viewName, bool useCache, List<string> searched)
        {
            return Seek(controllerContext, _viewLocations, viewName, ViewCacheKeyPrefix, useCache, searched);
        }

        public string SeekPartialView(ControllerContext controllerContext, string viewName, bool useCache, List<string> searched)
        {
            return Seek(controllerContext, _controlLocations, viewName, PartialCacheKeyPrefix, useCache, searched);
        }

        public string SeekMaster(ControllerContext controllerContext, string viewName, bool useCache, List<string> searched)
        {
            return Seek(controllerContext, _masterLocations, viewName, MasterCacheKeyPrefix, useCache, searched);
        }

        /// <summary>
        /// Shared by all three public seek methods, which differ only in location templates and
        /// cache prefix.
        /// </summary>
        protected virtual string Seek(ControllerContext controllerContext, string[] locations, string viewName, string cachePrefix, bool useCache, List<string> searched)
        {
            if (string.IsNullOrEmpty(viewName))
                return null;

            // Remove ~ symbol
            if (viewName.StartsWith("~"))
                viewName = viewName.Substring(1);

            // A name starting with '/' (after '~' is stripped) is taken as a full path and is not
            // checked against the precompiled table.
            bool absolutePath = viewName.StartsWith("/");

            string controllerName = controllerContext.RouteData.GetRequiredString("controller");
            // Absolute names share one cache entry across controllers, while relative ones are
            // keyed per assembly and controller; for example, prefix View, name Index, assembly
            // Shop.Web and controller Home give ":ViewCacheEntry:View:Index:Shop.Web:Home:".
            string cacheKey = CreateCacheKey(cachePrefix, viewName, absolutePath ? String.Empty : controllerContext.Controller.GetType().Assembly.GetName().Name + ":" + controllerName);

            // With useCache the cached answer is returned as is, even null; MVC then repeats the
            // lookup with useCache false, and that pass fills the cache.
            if (useCache)
                return _viewLocationCache.GetViewLocation(controllerContext.HttpContext, cacheKey);

            string realPath = null;
            if (absolutePath)
            {
                realPath = viewName;
            }
            else
            {
                var controllerModule = controllerContext.Controller.GetType().Assembly.GetName().Name;

                // For example, Index, Home and assembly Shop.Web yield
                // /Shop.Web/Views/Home/Index.aspx, /Views/Shared/Index.aspx and
                // /Shop.Web/Views/Private/Index.aspx.
                var paths = locations.Select(l => string.Format(l, viewName, controllerName, controllerModule));

                // The first formatted path present in the precompiled table wins.
                realPath = paths.FirstOrDefault(p => _precompiledData.ContainsKey(p));

                if (realPath == null)
                {
                    // On failure every tried path is reported back through the caller's list.
                    searched.AddRange(paths);
                    return null;
                }
            }

            // Only successful lookups reach the cache.
            _viewLocationCache.InsertViewLocation(controllerContext.HttpContext, cacheKey, realPath);
            return realPath;
        }
        #endregion

        #region Новые методы
        private string CreateCacheKey(string prefix, string name, string controllerName)
        {
            return string.Format(":ViewCacheEntry:{0}:{1}:{2}:", prefix, name, controllerName);
        }
        #endregion
    }
    #endregion
}
