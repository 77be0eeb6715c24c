/*
 * Wraps IGrouping objects whose key and element types are known only at runtime. The static helper
 * closes OrlGroupWrapper<,> over those types with MakeGenericType and builds instances through
 * Activator. Each instance exposes the group key as GroupCaption and the group's elements as
 * Members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Reporting.Orl
{
    internal static class OrlGroupWrapper
    {
        private static object Create(Type genericCurrent, Object grouping)
        {
            return Activator.CreateInstance(genericCurrent, new object[] { grouping });
        }

        private static Type MakeType(Type key, Type value)
        {
            return typeof(OrlGroupWrapper<,>).MakeGenericType(key, value);
        }

        public static object Create(Type key, Type value, Object grouping)
        {
            var genericCurrent = MakeType(key, value);
            return Create(genericCurrent, grouping);
        }

        /// <summary>
        /// The generic type is closed once per call, and items are wrapped lazily as the result is
        /// enumerated. Each item must be an IGrouping of the given key and value types, or
        /// Activator cannot find a matching constructor.
        /// </summary>
        public static IEnumerable WrapCollection(IEnumerable collection, Type key, Type value)
        {
            var type = MakeType(key, value);
            foreach (var o in collection)
                yield return Create(type, o);
        }
    }

    internal class OrlGroupWrapper<TKey, TValue>
    {
        private System.Linq.IGrouping<TKey, TValue> _grouping;

        public OrlGroupWrapper(System.Linq.IGrouping<TKey, TValue> grouping)
        {
            _grouping = grouping;
        }

        public TKey GroupCaption
        {
            get
            {
                return _grouping.Key;
            }
        }

        /// <summary>
        /// Returns the grouping itself, so enumerating Members enumerates the underlying group.
        /// </summary>
        public IEnumerable<TValue> Members
        {
            get
            {
                return _grouping;
            }
        }
    }
}
