/*
 * Reports what the default node's key grants. It reads that node's key through the key provider
 * and turns it into key info through the info provider. It then returns the activation number or
 * the subscription course count from that info. Both getters go through one private lookup that
 * runs again on each call. The lookup gives null, and so 0, when the exclusive activation checker
 * reports true or the info provider yields no info.
 */
using System;
using Calvanex.Core.Security;
using Calvanex.Domain.Common.Properties;
using JALNOTIX.Core.Security;

namespace Calvanex.Core.Activation
{
    /// <summary>
    /// The activation number and subscription course count of the root (default node's) key; 0
    /// without a readable key or on an exclusive activation.
    /// </summary>
    public class CalvanexActivationNumberProvider : IActivationNumberProvider
    {
        private readonly IExclusiveActivationChecker _exclusiveActivationChecker;
        private readonly IActivationKeyInfoProvider _infoProvider;
        private readonly IActivationKeyProvider _keyProvider;

        public CalvanexActivationNumberProvider(IExclusiveActivationChecker exclusiveActivationChecker, IActivationKeyInfoProvider infoProvider,
            IActivationKeyProvider keyProvider)
        {
            if (infoProvider == null)
                throw new ArgumentNullException(nameof(infoProvider));
            if (keyProvider == null)
                throw new ArgumentNullException(nameof(keyProvider));

            _exclusiveActivationChecker = exclusiveActivationChecker;
            _infoProvider = infoProvider;
            _keyProvider = keyProvider;
        }

        public int GetActivationNumber()
        {
            var info = GetKeyInfo();
            return info == null ? 0 : info.ActivationNumber;
        }

        public int GetSubscriptionCountCourses()
        {
            var info = GetKeyInfo();
            return info == null ? 0 : info.SubscriptionCountCourses;
        }

        private CalvanexActivationKeyInfo GetKeyInfo()
        {
            // A null checker counts as no exclusive activation, so the key is read as usual.
            if (_exclusiveActivationChecker != null && _exclusiveActivationChecker.Check())
                return null;

            // Whatever string the key provider returns, null included, goes straight to the info
            // provider, which decides whether it yields any info.
            return _infoProvider.GetActivationKeyInfo(_keyProvider.GetActivationKey(NodesSettings.Default.DefaultNodeName));
        }
    }
}
