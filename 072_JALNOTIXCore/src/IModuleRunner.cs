/*
 * Runs a module with a dictionary of string parameters.
 */
using System.Collections.Generic;

namespace JALNOTIX.Core
{
    public interface IModuleRunner
    {
        void Run(IModule module, IDictionary<string, string> moduleParams);
    }
}
