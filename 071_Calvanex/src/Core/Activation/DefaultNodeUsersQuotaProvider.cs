using System;
using System.Linq;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Properties;
using JALNOTIX.Core.Security;

namespace Calvanex.Core.Activation
{
    /// <summary>
    /// The default node's users quota: what the root key grants, less the quotas of the other
    /// registered nodes' keys (they are carved out of it). An exclusive activation has no quota.
    /// </summary>
    public class DefaultNodeUsersQuotaProvider : DefaultUsersQuotaProvider
    {
        private readonly IExclusiveActivationChecker _exclusiveActivationChecker;
        private readonly INodesRepository _registry;

        public DefaultNodeUsersQuotaProvider(IActivationKeyProvider keyProvider, CalvanexActivationKeyInfoProviderFactory infoProviderFactory,
            IExclusiveActivationChecker exclusiveActivationChecker, INodesRepository registry)
            : base(NodesSettings.Default.DefaultNodeName, keyProvider, infoProviderFactory)
        {
            if (registry == null)
                throw new ArgumentNullException(nameof(registry));

            _exclusiveActivationChecker = exclusiveActivationChecker;
            _registry = registry;
        }

        public override int MaxUsers
        {
            get
            {
                if (_exclusiveActivationChecker != null && _exclusiveActivationChecker.Check())
                    return 0;

                var nodesQuota = _registry.GetAll()
                    .Where(n => !Node.IsDefaultNode(n) && Node.HasActivationKey(n))
                    .Sum(n => GetMaxUsers(n.Name));

                return Math.Max(0, base.MaxUsers - nodesQuota);
            }
        }
    }
}
