namespace Calvanex.Core.Security
{
    /// <summary>
    /// Provides a method to generate an activation binding key
    /// </summary>
    public interface IBindingKeyGenerator
    {
        /// <summary>
        /// Generates an activation binding key
        /// </summary>
        /// <returns>Activation binding key</returns>
        byte[] Generate();
    }
}
