using System;
using System.Web;

namespace JALNOTIX.Core
{
	/// <summary>
	/// Describes additional module kernel and context flags
	/// </summary>
	[Flags]
	public enum ModuleLoadFlags
	{
		/// <summary>
		/// No additional flags
		/// </summary>
		None = 1,

		/// <summary>
		/// Module is being executed
		/// </summary>
		ExecutingModule = 2,

		/// <summary>
		/// Module is being loaded for database schema initialization
		/// </summary>
		LoadForDatabaseInitialization = 4,

		LoadInDebugMode = 8
	}
}
