/*
 * Typed helpers over IInitializer.Resolve that cast the untyped result to T and call an optional
 * factory when the result is null. The async variants run the same synchronous lookup through
 * Task.Factory.StartNew.
 */
using System;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core
{
    public static class InitializerExtensions
    {
        public static T Resolve<T>(this IInitializer initializer, Func<T> defaultObject = null)
        {
            // Casting null to a non-nullable value type throws, so T must be a reference or
            // nullable type when Resolve can return null.
            var obj = (T)initializer.Resolve(typeof (T));
            // The factory runs only for a null result; without a factory, null is returned as is.
            if(obj == null && defaultObject != null)
                return defaultObject();
            return obj;
        }

        public static T Resolve<T>(this IInitializer initializer, string bindingName, Func<T> defaultObject = null)
        {
            var obj = (T) initializer.Resolve(typeof (T), bindingName);
            if(obj == null && defaultObject != null)
                return defaultObject();
            return obj;
        }

        public static System.Threading.Tasks.Task<T> ResolveAsync<T>(this IInitializer initializer, Func<T> defaultObject = null)
        {
            // Exceptions from the lookup or the factory surface through the returned task, not
            // here.
            return System.Threading.Tasks.Task.Factory.StartNew(()=>Resolve<T>(initializer, defaultObject));
        }

        public static System.Threading.Tasks.Task<T> ResolveAsync<T>(this IInitializer initializer, string bindingName, Func<T> defaultObject = null)
        {
            return System.Threading.Tasks.Task.Factory.StartNew(() => Resolve<T>(initializer, bindingName, defaultObject));
        }
    }
}
