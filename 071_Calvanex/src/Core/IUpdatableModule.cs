namespace Calvanex.Core
{
    /// <summary>
    /// Defines how to get updater of the module
    /// </summary>
    public interface IUpdatableModule
    {
        /// <summary>
        /// Gets an updater of the module
        /// </summary>
        /// <returns>Module updater</returns>
        IModuleUpdater GetUpdater();
    }
}
