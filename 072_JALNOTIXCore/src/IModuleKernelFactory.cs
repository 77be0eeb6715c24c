/*
 * Creates the module kernel for a given assembly.
 */
using System.Reflection;

namespace JALNOTIX.Core
{
    public interface IModuleKernelFactory
    {
        IModuleKernel CreateKernel(Assembly assembly);
    }
}
