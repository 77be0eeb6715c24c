using System;
using Calvanex.Core.Security;
using Calvanex.Core.Security.OSHBinding;
using JALNOTIX.Core.Security;

namespace Calvanex.Core.Activation
{
    /// <summary>
    /// Reads a node's activation key. A key is bound to this machine (the hardware id, which is
    /// also the binding key shown to the user) and to the distribution (its keys). The format of a
    /// key is not in the checkout, so no key can be read here: every key is refused (null), and the
    /// activation managers report an invalid activation; without a key, none. An exclusive
    /// distribution (the distribution's exclusive activation checker) needs no key.
    /// </summary>
    public class CalvanexActivationKeyInfoProvider : IActivationKeyInfoProvider, IBindingKeyGenerator
    {
        private readonly string _nodeName;
        private readonly IHardwareIdProvider _hardwareIdProvider;
        private readonly IDistributionInfoProvider _distributionInfoProvider;
        private readonly IExclusiveActivationChecker _exclusiveActivationChecker;

        public CalvanexActivationKeyInfoProvider(string nodeName, IHardwareIdProvider hardwareIdProvider,
            IDistributionInfoProvider distributionInfoProvider, IExclusiveActivationChecker exclusiveActivationChecker)
        {
            if (hardwareIdProvider == null)
                throw new ArgumentNullException(nameof(hardwareIdProvider));

            _nodeName = nodeName;
            _hardwareIdProvider = hardwareIdProvider;
            _distributionInfoProvider = distributionInfoProvider;
            _exclusiveActivationChecker = exclusiveActivationChecker;
        }

        public bool IsExclusive()
        {
            return _exclusiveActivationChecker != null && _exclusiveActivationChecker.Check();
        }

        public CalvanexActivationKeyInfo GetActivationKeyInfo(string activationKey)
        {
            if (string.IsNullOrWhiteSpace(activationKey))
                return null;

            CalvanexApplication.Logger.InfoFormat("Activation key of node {0} can't be read.", _nodeName);
            return null;
        }

        public byte[] Generate()
        {
            return _hardwareIdProvider.GetHardwareId();
        }
    }
}
