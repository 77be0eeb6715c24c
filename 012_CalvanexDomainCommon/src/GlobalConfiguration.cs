using System;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Defines the entry point for global configuration.
	/// </summary>
	public static class GlobalConfiguration
	{
		private static IGlobalConfigurationStorage _storage;

		/// <summary>
		/// Sets a global configuration storage. This method can be called only once.
		/// </summary>
		/// <param name="storage">A configuration storage.</param>
		public static void SetStorage(IGlobalConfigurationStorage storage)
		{
			if (storage == null)
			{
				throw new ArgumentNullException(nameof(storage));
			}

			if (_storage != null)
			{
				throw new InvalidOperationException("Storage is already set");
			}

			_storage = storage;
		}

		/// <summary>
		/// Indicates if any storage has beed set.
		/// </summary>
		public static bool Available => _storage != null;

		/// <summary>
		/// Gets a configuration by the specified type.
		/// </summary>
		/// <typeparam name="T">A configuration type.</typeparam>
		/// <returns>The configuration, if found.</returns>
		public static T Get<T>() where T : class, new() => _storage.Get<T>();

		/// <summary>
		/// Save the specified configuration.
		/// </summary>
		/// <typeparam name="T">A configuration type.</typeparam>
		/// <param name="config">A configuration to be saved.</param>
		public static void Set<T>(T config) where T : class, new() => _storage.Set(config);

		/// <summary>
		/// Gets a configuration by a specified node id and configuration type.
		/// </summary>
		/// <typeparam name="T">A configuration type.</typeparam>
		/// <param name="nodeId">A node id.</param>
		/// <returns>The configuration, if found.</returns>
		public static T Get<T>(Guid nodeId) where T : class, new() => _storage.Get<T>(nodeId);

		/// <summary>
		/// Save the specified configuration for a specific node.
		/// </summary>
		/// <typeparam name="T">A configuration type.</typeparam>
		/// <param name="config">A configuration to be saved.</param>
		/// <param name="nodeId">A node id.</param>
		public static void Set<T>(T config, Guid nodeId) where T : class, new() => _storage.Set(config, nodeId);
	}

	public interface IGlobalConfigurationStorage
	{
		/// <summary>
		/// Gets a global configuration instance.
		/// </summary>
		T Get<T>() where T : class, new();
		/// <summary>
		/// Gets a node configuration instance.
		/// </summary>
		T Get<T>(Guid nodeId) where T : class, new();

		/// <summary>
		/// Set a global configuration instance.
		/// </summary>
		void Set<T>(T config) where T : class, new();

		/// <summary>
		/// Set a node configuration instance.
		/// </summary>
		void Set<T>(T config, Guid nodeId) where T : class, new();
	}
}
