using JALNOTIX.Core;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Defines an extension container factory
    /// </summary>
    public interface IExtensionContainerFactory
    {
        /// <summary>
        /// Creates a container
        /// </summary>
        /// <param name="declaredIn">Extension declaration module</param>
        /// <param name="typeName">Extension type name</param>
        /// <returns>Created container</returns>
        IExtensionContainer CreateContainer(IModule declaredIn, string typeName);
    }
}
