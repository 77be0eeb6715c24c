namespace Calvanex.Core.Security.OSHBinding
{
    /// <summary>
    /// Defines an activation binding method
    /// </summary>
    public interface IHardwareIdProvider
    {
        /// <summary>
        /// Gets binding key value
        /// </summary>
        /// <returns>Binding key value</returns>
        byte[] GetHardwareId();
    }
}
