using JALNOTIX.Core;
using System;
using System.Collections.Generic;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Defines a pluggable extension container
    /// </summary>
    /// <typeparam name="TItem">Extension object type</typeparam>
    public interface IExtensionContainer<TItem>  : IExtensionContainer
        where TItem : class
    {
        /// <summary>
        /// Creates an extension
        /// </summary>
        /// <param name="extensionType">Extension type</param>
        /// <param name="module">Extension module</param>
        /// <returns>Extension object</returns>
        TItem CreateExtension(string extensionType, IModule module);

        /// <summary>
        /// Gets an iterator which iterates over all extensions in the container
        /// </summary>
        IEnumerable<TItem> Items { get; }

        /// <summary>
        /// Inserts extension into container
        /// </summary>
        /// <param name="item">Extension to insert</param>
        void Extend(Func<TItem> item);
    }
}
