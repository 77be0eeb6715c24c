/*
 * Maps a request URL to the cookie registration of the module that serves it. Each module assembly
 * registers one AuthCookieRegistration, keyed by the assembly's simple name. A URL is resolved in
 * four steps: it is routed through RouteUtils, the current MVC controller factory supplies the
 * controller type, the type's assembly name is looked up, and the result is cached per URL. The
 * public getters and SetCookie all go through GetCookieRegistrationByUrl, which needs
 * HttpContext.Current and returns null when any step fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Calvanex.Domain.Exam.Auth
{
    public static class AuthCookieManager
    {
        /// <summary>
        /// Keyed by AssemblyName.Name, so there is one registration per assembly; RegisterCookie
        /// rejects a second registration for the same name.
        /// </summary>
        private static IDictionary<string, AuthCookieRegistration> _cookies;
        /// <summary>
        /// Holds only URLs that resolved successfully, each with its last access time; AddToCache
        /// caps it at five entries per registered cookie.
        /// </summary>
        private static IDictionary<string, CookieRegistrationCacheEntry> _urlsCache;
        /// <summary>
        /// Guards _urlsCache: lookups take the read lock, and inserts and evictions take the write
        /// lock.
        /// </summary>
        private static ReaderWriterLockSlim _lock;

        static AuthCookieManager()
        {
            _lock = new ReaderWriterLockSlim();
            _cookies = new Dictionary<string, AuthCookieRegistration>();
            _urlsCache = new Dictionary<string, CookieRegistrationCacheEntry>();
        }

        /// <summary>
        /// Keys are the raw URL strings under the default case-sensitive comparer, so "/a" and
        /// "~/a" are cached separately. A hit refreshes the entry's LastRequested through Touch.
        /// </summary>
        private static AuthCookieRegistration GetFromCache(string url)
        {
            if (url == null)
            {
                return null;
            }

            _lock.EnterReadLock();

            try
            {
                CookieRegistrationCacheEntry entry;

                return _urlsCache.TryGetValue(url, out entry) ? entry.Touch().CookieRegistration : null;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// After storing, evicts the least recently requested entries until at most _cookies.Count
        /// * 5 remain. Example: with 2 registrations the limit is 10, so an 11th URL gives diff 1
        /// and removes the oldest entry. The only caller runs after a registration was found, so
        /// the limit is never zero here.
        /// </summary>
        private static void AddToCache(string url, AuthCookieRegistration cookieRegistration)
        {
            _lock.EnterWriteLock();

            try
            {
                _urlsCache[url] = new CookieRegistrationCacheEntry
                {
                    CookieRegistration = cookieRegistration,
                    LastRequested = DateTime.Now,
                };

                var diff = _urlsCache.Count - _cookies.Count * 5;

                if (diff > 0)
                {
                    // ToList copies the keys first, because removing from the dictionary while
                    // enumerating it would throw.
                    foreach (var key in _urlsCache
                        .OrderBy(p => p.Value.LastRequested)
                        .Take(diff)
                        .Select(p => p.Key).ToList())
                    {
                        _urlsCache.Remove(key);
                    }
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Returns null outside a request, for a blank URL, for a URL no route matches or whose
        /// route has no "controller" value, and for a controller whose assembly has no
        /// registration. Only successes are cached, so an unresolved URL is routed again on every
        /// call.
        /// </summary>
        private static AuthCookieRegistration GetCookieRegistrationByUrl(string url)
        {
            if (HttpContext.Current == null || String.IsNullOrWhiteSpace(url))
            {
                return null;
            }

            AuthCookieRegistration result = GetFromCache(url);

            if (result != null)
            {
                return result;
            }


            // The URL is matched as an app-relative path; RouteUtils prefixes "~" when it is
            // missing.
            var httpContext = RouteUtils.GetHttpContextByUrl(url);
            var routeData = RouteUtils.GetRouteDataByHttpContext(httpContext);

            if (routeData == null || !routeData.Values.ContainsKey("controller"))
            {
                return null;
            }

            var controllerName = (string)routeData.Values["controller"];

            var requestContext = new RequestContext(httpContext, routeData);

            var factory = ControllerBuilder.Current.GetControllerFactory();

            Type controllerType = null;

            // A factory that implements ITypeProviderControllerFactory returns the type without
            // building a controller. Any other factory has to create a controller just to read its
            // type, and releases it at once.
            var typeProvider = factory as ITypeProviderControllerFactory;
            if (typeProvider != null)
            {
                controllerType = typeProvider.GetControllerType(requestContext, controllerName);
            }
            else
            {
                var controller = factory.CreateController(requestContext, controllerName);

                if (controller != null)
                {
                    controllerType = controller.GetType();
                    factory.ReleaseController(controller);
                }
            }

            // Uses the same key that RegisterCookie stores: the simple name of the controller's
            // assembly.
            if (controllerType == null || !_cookies.TryGetValue(controllerType.Assembly.GetName().Name, out result))
            {
                return null;
            }

            AddToCache(url, result);

            return result;
        }

        /// <summary>
        /// Null when the URL resolves to no registration.
        /// </summary>
        public static string GetNameByUrl(string returnUrl)
        {
            var cookieRegistration = GetCookieRegistrationByUrl(returnUrl);
            return cookieRegistration?.Name;
        }

        public static string GetPathByUrl(string returnUrl)
        {
            var cookieRegistration = GetCookieRegistrationByUrl(returnUrl);
            return cookieRegistration?.Path;
        }

        /// <summary>
        /// Null when there is no registration or the request lacks the cookie. When
        /// HttpContext.Current is null the registration is already null, so the null-conditional
        /// operator also skips the Request access.
        /// </summary>
        public static HttpCookie GetCookie(string returnUrl)
        {
            var cookieRegistration = GetCookieRegistrationByUrl(returnUrl);

            return cookieRegistration?.Get(new HttpRequestWrapper(HttpContext.Current.Request));
        }

        /// <summary>
        /// The properties of values become the cookie's subkeys (see AuthCookieRegistration.Set).
        /// Throws InvalidOperationException when nothing resolves, which includes calls made
        /// outside a request.
        /// </summary>
        public static void SetCookie(string returnUrl, object values)
        {
            var cookieRegistration = GetCookieRegistrationByUrl(returnUrl);

            if (cookieRegistration == null)
            {
                throw new InvalidOperationException("Cookie registration not found for url: " + returnUrl);
            }

            cookieRegistration
                .Set(new HttpResponseWrapper(HttpContext.Current.Response), values);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null registration and InvalidOperationException when
        /// the assembly name is already taken.
        /// </summary>
        public static void RegisterCookie(Assembly moduleAssembly, AuthCookieRegistration cookieRegistration)
        {
            if (cookieRegistration == null)
            {
                throw new ArgumentNullException(nameof(cookieRegistration));
            }

            var name = moduleAssembly.GetName().Name;

            if (_cookies.ContainsKey(name))
            {
                throw new InvalidOperationException("Key already registered - " + name);
            }

            _cookies[name] = cookieRegistration;
        }

        /// <summary>
        /// Registers under the assembly that declares type.
        /// </summary>
        public static void RegisterCookie(Type type, AuthCookieRegistration cookieRegistration)
        {
            RegisterCookie(type.Assembly, cookieRegistration);
        }

        private class CookieRegistrationCacheEntry
        {
            public AuthCookieRegistration CookieRegistration { get; set; }
            public DateTime LastRequested { get; set; }

            /// <summary>
            /// Moves LastRequested forward to now but never backwards, so a clock step back keeps
            /// the later time. Returns itself so the lookup can read CookieRegistration in one
            /// expression.
            /// </summary>
            public CookieRegistrationCacheEntry Touch()
            {
                var now = DateTime.Now;

                if (now > LastRequested)
                {
                    LastRequested = now;
                }

                return this;
            }
        }
    }
}
