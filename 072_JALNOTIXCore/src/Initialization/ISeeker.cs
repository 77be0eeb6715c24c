/*
 * Finds types and creates instances from type names; it exposes its assembly name resolver.
 */
using System;

namespace JALNOTIX.Core.Initialization
{
    public interface ISeeker
    {
        Type SeekType(string typeName);
        object CreateInstance(string typeName);

        IAssembyNameResolver AssemblyResolver { get; }
    }
}
