namespace Calvanex.Core
{
    /// <summary>
    /// Defines a method of update of a module
    /// </summary>
    public interface IModuleUpdater
    {
        /// <summary>
        /// Make updatation
        /// </summary>
        void Update();
    }
}
