using System;
using System.Runtime.CompilerServices;

namespace JALNOTIX.Core.Data
{
	public static class KeyValueStore
	{
		private const string ForbiddenPrefix = "JALNOTIX.Core::";
		private const string SyncRootKey = "JALNOTIX.Core::SyncRoot";

		private static readonly Lazy<AppDomain> _rootAppDomain = new Lazy<AppDomain>(() => GetRootAppDomain());
		
		static KeyValueStore ()
		{
			SetInternal(SyncRootKey, new Object());
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern public static AppDomain GetRootAppDomain();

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

		public static void Set(string key, object value) {
			  
			if (key.StartsWith(ForbiddenPrefix))
				throw new ArgumentException("Forbidden prefix \"" +  ForbiddenPrefix + "\"", "key");

			SetInternal(key, value);
		}

		public static object Get(string key) {
            return RootAppDomain.GetData(key);
		}

		internal static void SetInternal(string key, object value) {
            RootAppDomain.SetData(key, value);
		}
	}
}
