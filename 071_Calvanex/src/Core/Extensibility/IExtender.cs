using JALNOTIX.Core;
using System;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Defines an extender
    /// </summary>
    public interface IExtender
    {
        /// <summary>
        /// Registers a module
        /// </summary>
        /// <param name="module">Registered module</param>
        void RegisterModule(IModule module);

        /// <summary>
        /// Registers an extension points from a module
        /// </summary>
        /// <param name="module">Module whioch contains extension points</param>
        void RegisterExtensionPoints(IModule module);

        /// <summary>
        /// Registers an extensions from a module
        /// </summary>
        /// <param name="module">Module which contains an extensions</param>
        void RegisterExtensions(IModule module);

        /// <summary>
        /// Gets a container with specified type
        /// </summary>
        /// <param name="point">Container type</param>
        /// <returns>Container</returns>
        IExtensionContainer GetContainer(String point);
    }
}
