namespace Calvanex.Core.Security
{
    /// <summary>
    /// Performs activation
    /// </summary>
    public interface IActivationManager
    {
        /// <summary>
        /// Ensures that activation is valid.
        /// If activation is not valid returns false. Otherwise marks key is used and returns true.
        /// </summary>
        /// <returns>Activation state</returns>
        ActivationState EnsureActivation();

        /// <summary>
        /// Tryes to activate a module with specified activation key.
        /// </summary>
        /// <param name="activationKey">Activation key</param>
        /// <returns>True if module activated successfully</returns>
        bool TryActivate( string activationKey );
    }
}
