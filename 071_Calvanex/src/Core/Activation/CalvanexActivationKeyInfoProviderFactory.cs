/*
 * Hands out activation key info providers per node that share one hardware id provider,
 * distribution info provider and exclusive activation checker, all held from construction. Each
 * Create call builds a fresh CalvanexActivationKeyInfoProvider for the named node from them.
 */
using System;
using Calvanex.Core.Security;
using Calvanex.Core.Security.OSHBinding;
using JALNOTIX.Core.Security;

namespace Calvanex.Core.Activation
{
    /// <summary>
    /// Creates the activation key info provider of a node: this machine's hardware id and the
    /// distribution's info and exclusive activation checker.
    /// </summary>
    public class CalvanexActivationKeyInfoProviderFactory
    {
        private readonly IHardwareIdProvider _hardwareIdProvider;
        private readonly IDistributionInfoProvider _distributionInfoProvider;
        private readonly IExclusiveActivationChecker _exclusiveActivationChecker;
        private readonly IActivationKeyProvider _activationKeyProvider;

        public CalvanexActivationKeyInfoProviderFactory(IHardwareIdProvider hardwareIdProvider, IDistributionInfoProvider distributionInfoProvider,
            IExclusiveActivationChecker exclusiveActivationChecker, IActivationKeyProvider activationKeyProvider)
        {
            // Only the hardware id provider and the key provider must be non-null; the
            // distribution info provider and the checker are stored as passed, null included.
            if (hardwareIdProvider == null)
                throw new ArgumentNullException(nameof(hardwareIdProvider));
            if (activationKeyProvider == null)
                throw new ArgumentNullException(nameof(activationKeyProvider));

            _hardwareIdProvider = hardwareIdProvider;
            _distributionInfoProvider = distributionInfoProvider;
            _exclusiveActivationChecker = exclusiveActivationChecker;
            _activationKeyProvider = activationKeyProvider;
        }

        /// <summary>
        /// A new provider is built on every call, so no two nodes share one; the node name is
        /// passed through unchecked.
        /// </summary>
        public IActivationKeyInfoProvider Create(string nodeName)
        {
            return new CalvanexActivationKeyInfoProvider(nodeName, _hardwareIdProvider, _distributionInfoProvider, _exclusiveActivationChecker);
        }
    }
}
