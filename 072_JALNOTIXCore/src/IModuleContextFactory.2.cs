using JALNOTIX.Core.Services.Configuration;
using JALNOTIX.Core.Services.Security;
using System.Reflection;
using JALNOTIX.Core.Security;

namespace JALNOTIX.Core
{
	public interface IModuleContextFactory
	{
		/// <summary>
		/// Creates module context
		/// </summary>
		/// <param name="nodeName">Node name</param>
		/// <param name="moduleAssembly">Module assebmly (required)</param>
		/// <param name="flags">Module load flags</param>
		/// <param name="databaseProvider">Module database provider</param>
		/// <returns>Module context</returns>
		IModuleContext CreateContext(string nodeName, Assembly moduleAssembly, ModuleLoadFlags flags, ModuleDatabaseProvider databaseProvider);
	}
}
