namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Defines an extension with name
    /// </summary>
    public interface INamedExtension
    {
        /// <summary>
        /// Gets a name of the extension
        /// </summary>
        string Name { get; }
    }
}
