/*
 * Finds types by name and resolves instances by type, optionally by binding name.
 */
using System;

namespace JALNOTIX.Core.Initialization 
{
    public interface IInitializer 
    {
        Type SeekType(string typeName);
        object Resolve(Type t);
        object Resolve(Type t, string bindingName);
    }
}
