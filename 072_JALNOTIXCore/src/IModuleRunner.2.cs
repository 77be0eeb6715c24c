#region

using System.Collections.Generic;
using JALNOTIX.Core.Data;

#endregion

namespace JALNOTIX.Core
{
	/// <summary>
	/// Describes interactive with modules runer, that runns modules
	/// </summary>
	public interface IModuleRunner
	{
		/// <summary>
		/// Run module
		/// </summary>
		void Run(IModule module, IDictionary<string, string> moduleParams);
	}
}
