/*
 * Adds lookup-with-fallback and add-if-absent helpers for dictionaries; both reject a null
 * dictionary with ArgumentNullException.
 */
using System;
using System.Collections.Generic;

namespace JALNOTIX.Core.Extensions
{
    public static class DictionaryExtensions
    {
        #region Method(s)

        /// <summary>
        /// Delegates to the overload below, with default(TValue) as the fallback, e.g. null for
        /// references or 0 for int.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key)
        {
            return GetValueOrDefault(dictionary, key, default(TValue));
        }


        /// <summary>
        /// A single TryGetValue call decides the result, so a missing key returns defaultValue and
        /// never throws KeyNotFoundException.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            // The ContainsKey check keeps Add from throwing on a duplicate key; the return value
            // reports whether the pair was stored.
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
                return true;
            }

            return false;
        }

        #endregion Method(s)
    }
}
