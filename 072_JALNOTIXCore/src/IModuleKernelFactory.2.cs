/*
 * Builds a module kernel for the given assembly.
 */
#region

using System.Reflection;

#endregion

namespace JALNOTIX.Core
{
	public interface IModuleKernelFactory
	{
		IModuleKernel CreateKernel(Assembly assembly);
	}
}
