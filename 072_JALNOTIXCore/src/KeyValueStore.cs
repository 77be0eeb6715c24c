/*
 * Process-wide key-value store kept in the current AppDomain's data slots, so any code in the
 * domain reads the same values. Keys with the reserved prefix can be written only internally. The
 * static constructor stores the shared SyncRoot object under one such key.
 */
using System;

namespace JALNOTIX.Core
{
    public static class KeyValueStore
    {
        private const string ForbiddenPrefix = "JALNOTIX.Core::";

        public static object SyncRoot { get { return Get(SyncRootKey); } }

        private const string SyncRootKey = ForbiddenPrefix + "SyncRoot";

        // Served by the native launcher before: the store lives in the current domain.
        public static AppDomain GetRootAppDomain()
        {
            return AppDomain.CurrentDomain;
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so this Lazy exists by
        /// the time the constructor writes SyncRoot.
        /// </summary>
        private static readonly Lazy<AppDomain> _rootAppDomain = new Lazy<AppDomain>(() =>
        {
            return GetRootAppDomain();
        });

        private static AppDomain RootAppDomain { get { return _rootAppDomain.Value; } }

        static KeyValueStore()
        {
            SetInternal(SyncRootKey, new object()); // init sync root
        }

        #region Public API

        public static void Set(string key, object value)
        {
            // Rejects public writes under the reserved prefix, so code outside this assembly can't
            // replace SyncRoot.
            if (key.StartsWith(ForbiddenPrefix))
                throw new ArgumentException("Forbidden prefix \"" + ForbiddenPrefix + "\"", nameof(key));

            SetInternal(key, value);
        }

        public static object Get(string key)
        {
            // Returns null for a key that was never set.
            return RootAppDomain.GetData(key);
        }

        #endregion

        internal static void SetInternal(string key, object value)
        {
            RootAppDomain.SetData(key, value);
        }
    }
}
