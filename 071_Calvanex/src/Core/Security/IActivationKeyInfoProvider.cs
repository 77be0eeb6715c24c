namespace Calvanex.Core.Security
{
    /// <summary>
    /// Provides meta informaction about activation keys in specified module
    /// </summary>
    public interface IActivationKeyInfoProvider
    {
        /// <summary>
        /// If it is true, only one instance of module with this activation key will be allowed.
        /// Otherwise multipl instances will be allowed.
        /// </summary>
        /// <returns>Is module exclusive</returns>
        bool IsExclusive();

        /// <summary>
        /// Gets an CalvanexActivationKeyInfo object which represents activation key data
        /// </summary>
        /// <param name="activationKey">Activation key value</param>
        /// <returns>Activation key information</returns>
        CalvanexActivationKeyInfo GetActivationKeyInfo( string activationKey );
    }
}
