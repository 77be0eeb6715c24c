using Calvanex.Supervisor.Domain.ValueObjects;

namespace Calvanex.Supervisor.Domain.Providers
{
    public interface ICustomNodeActivationKeyInfoProvider
    {
        /// <summary>
        /// Null when the key cannot be read.
        /// </summary>
        CustomNodeActivationKeyInfo Get(string activationKey);
    }
}
