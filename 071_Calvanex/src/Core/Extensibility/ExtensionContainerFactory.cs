/*
 * Resolves a container type by name through the declaring module's kernel and creates it. It first
 * tries the module as a constructor argument, and if that throws for any reason, it uses no
 * arguments. An unknown type name throws TypeLoadException.
 */
using System;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Implements a key value map based extension container factory.
    /// </summary>
    public class ExtensionContainerFactory : IExtensionContainerFactory
    {
        #region Methods

        public IExtensionContainer CreateContainer(JALNOTIX.Core.IModule declaredIn, string typeName)
        {
            Type t = declaredIn.Kernel.Resolver.SeekType(typeName);
            if (t == null) throw new TypeLoadException(typeName);
            try
            {
                return (IExtensionContainer)Activator.CreateInstance(t, declaredIn);
            }
            catch
            {
                return (IExtensionContainer)Activator.CreateInstance(t);
            }
        }

        #endregion
    }
}
