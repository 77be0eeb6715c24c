using JALNOTIX.Core;
using System;
using System.Collections.Generic;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Defines an extension container
    /// </summary>
    public interface IExtensionContainer
    {
        /// <summary>
        /// Creates an extension
        /// </summary>
        /// <param name="extensionType">Extension type</param>
        /// <param name="module">Extension module</param>
        /// <returns>Extension object</returns>
        object CreateExtension(string extensionType, IModule module);

        /// <summary>
        /// Gets an iterator which iterates over all extensions in the container
        /// </summary>
        IEnumerable<object> Items { get; }

        /// <summary>
        /// Inserts extension into container
        /// </summary>
        /// <param name="item">Extension to insert</param>
        void Extend(Func<object> item);
    }
}
