/*
 * Maps alias keys to assemblies; Resolve takes a cache flag, and Assemblies exposes a sequence of
 * assemblies.
 */
using System.Collections.Generic;
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
    public interface IAssembyNameResolver
    {
        void RegisterAlias(string key, Assembly assembly);

        Assembly Resolve(string key, bool cache);

        IEnumerable<Assembly> Assemblies { get; } 
    }
}
