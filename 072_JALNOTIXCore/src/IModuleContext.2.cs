using System;
using System.Reflection;
using JALNOTIX.Core.Properties;
using JALNOTIX.Core.Security;

namespace JALNOTIX.Core
{
	/// <summary>
	/// Holds all required module context data
	/// </summary>
	public interface IModuleContext
	{
		/// <summary>
		/// Gets module name
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets module location (where module binary arte stored)
		/// </summary>
		string Location { get; }

		/// <summary>
		/// Gets виртуальный узел
		/// </summary>
		string NodeName { get; }

		/// <summary>
		/// Gets module configuration file
		/// </summary>
		string ConfigFile { get; }

		/// <summary>
		/// Gets module embeded assembly - can be the same as outer assembly
		/// </summary>
		Assembly Assembly { get; }

		DistributionInfo DistributionInfo { get; }
	    ModuleLoadFlags Flags { get; }
		ModuleDatabaseProvider DatabaseProvider { get; }
	}
}
