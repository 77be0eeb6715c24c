/*
 * Keeps process-wide key/value data in the data slots of the root AppDomain, which for now is the
 * current domain. A reserved key prefix protects the shared SyncRoot object, because public writes
 * with that prefix are refused.
 */
using System;
using System.Runtime.CompilerServices;

namespace JALNOTIX.Core.Data
{
	public static class KeyValueStore
	{
		private const string ForbiddenPrefix = "JALNOTIX.Core::";
		private const string SyncRootKey = "JALNOTIX.Core::SyncRoot";

		/// <summary>
		/// Static field initializers run before the static constructor body, so this Lazy already
		/// exists when the constructor stores SyncRoot.
		/// </summary>
		private static readonly Lazy<AppDomain> _rootAppDomain = new Lazy<AppDomain>(() => GetRootAppDomain());
		
		static KeyValueStore ()
		{
			SetInternal(SyncRootKey, new Object());
		}

		// Served by the native launcher before: the store lives in the current domain.
		public static AppDomain GetRootAppDomain()
		{
		    return AppDomain.CurrentDomain;
		}

		private static AppDomain RootAppDomain {
			get { 
			return _rootAppDomain.Value;
		}
	}

		#region Global sync root object

		public static object SyncRoot {
			get { return Get(SyncRootKey); }
		}

		#endregion

		/// <summary>
		/// A null key throws from StartsWith. An allowed key overwrites any earlier value stored
		/// under it.
		/// </summary>
		public static void Set(string key, object value) {
			  
			if (key.StartsWith(ForbiddenPrefix))
				throw new ArgumentException("Forbidden prefix \"" +  ForbiddenPrefix + "\"", "key");

			SetInternal(key, value);
		}

		/// <summary>
		/// AppDomain.GetData returns null for a key that was never set.
		/// </summary>
		public static object Get(string key) {
            return RootAppDomain.GetData(key);
		}

		/// <summary>
		/// This skips the prefix check, so code inside the assembly can write reserved keys.
		/// </summary>
		internal static void SetInternal(string key, object value) {
            RootAppDomain.SetData(key, value);
		}
	}
}
