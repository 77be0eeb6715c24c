using Calvanex.Core.Activation;

namespace Calvanex.Core.Security
{
    /// <summary>
    /// Represents an activation context of a module
    /// </summary>
    public interface IModuleActivationContext
    {
        /// <summary>
        /// Gets an activation key info provider
        /// </summary>
        /// <returns>Activation key info provider</returns>
        IActivationKeyInfoProvider GetKeyInfoProvider();

        /// <summary>
        /// Gets a binding key generator
        /// </summary>
        /// <returns>Binding key generator</returns>
        IBindingKeyGenerator GetBindingKeyGenerator();

        /// <summary>
        /// Gets an activation manager
        /// </summary>
        /// <returns>Activation manager</returns>
        IActivationManager GetActivationManager();

        CalvanexActivationKeyInfo GetActivationKeyInfo();

        string ActivationKey { get; }

        IUsersQuotaProvider UsersQuotaProvider { get; }

        IActivationNumberProvider ActivationNumberProvider { get; }
    }
}
