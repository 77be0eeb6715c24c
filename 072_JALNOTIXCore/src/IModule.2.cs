using System;
using log4net;
using JALNOTIX.Core.Data;

namespace JALNOTIX.Core
{
	/// <summary>
	/// Describes module type
	/// </summary>
	public interface IModule
	{
		object GetData(string key);
		void SetData(string key, object value);
		object GetOrSetData(string key, Func<object> valueFactory);

		/// <summary>
		/// Gets module context, that has all data related to plugin desription
		/// </summary>
		IModuleContext Context { get; }

		/// <summary>
		/// Gets module database context, that provides Nhibernate session  
		/// </summary>
		IModuleDatabaseContext Database { get; }

		/// <summary>
		/// Gets module resources context, that holds all required resources (files, in-memory packaged assemblies, etc)
		/// </summary>
		IModuleResourcesContext Resources { get; }

		IModuleKernel Kernel { get; }
	}
}
