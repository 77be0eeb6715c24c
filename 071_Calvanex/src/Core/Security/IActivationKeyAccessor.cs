namespace Calvanex.Core.Security
{
    /// <summary>
    /// Provides an access to activation key value
    /// </summary>
    public interface IActivationKeyAccessor
    {
        /// <summary>
        /// Gets an activation key value
        /// </summary>
        /// <returns>Activation key value</returns>
        string Get();

        /// <summary>
        /// Sets an activation key value
        /// </summary>
        /// <param name="value">New activation key value</param>
        void Set(string value);
    }
}
