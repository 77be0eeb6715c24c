/*
 * Adds typed resolution to IInitializer, with an optional fallback factory and thread-pool
 * variants.
 */
using System;
using System.Threading.Tasks;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core
{
    public static class InitializerExtensions
    {
        /// <summary>
        /// Casts the untyped result to T and calls defaultObject only when the result is null; for
        /// a non-nullable value type T a null result throws at the cast before the fallback is
        /// reached.
        /// </summary>
        public static T Resolve<T>(this IInitializer initializer, Func<T> defaultObject = null)
        {
            var result = (T)initializer.Resolve(typeof(T));

            if (result == null && defaultObject != null)
                return defaultObject();

            return result;
        }

        public static T Resolve<T>(this IInitializer initializer, string bindingName, Func<T> defaultObject = null)
        {
            var result = (T)initializer.Resolve(typeof(T), bindingName);

            if (result == null && defaultObject != null)
                return defaultObject();

            return result;
        }

        /// <summary>
        /// Runs the synchronous Resolve on the thread pool; a failure surfaces through the returned
        /// task.
        /// </summary>
        public static Task<T> ResolveAsync<T>(this IInitializer initializer, Func<T> defaultObject = null)
        {
            return Task.Factory.StartNew(() => Resolve<T>(initializer, defaultObject));
        }

        public static Task<T> ResolveAsync<T>(this IInitializer initializer, string bindingName, Func<T> defaultObject = null)
        {
            return Task.Factory.StartNew(() => Resolve<T>(initializer, bindingName, defaultObject));
        }
    }
}
