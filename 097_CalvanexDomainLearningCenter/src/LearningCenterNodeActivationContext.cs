/*
 * Activation context for a learning center node that looks up its activation key in the local node
 * startup registry and uses an OSHBNodeActivationManager. The key info provider wraps the base
 * class's provider in a CalvanexNodeActivationKeyInfoProvider, and GetActivationManager passes
 * that wrapped provider together with the module context.
 */
using System;
using System.Security.Cryptography;

using NHibernate;
using NHibernate.Criterion;

using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.PhoneDevice;
using Calvanex.Core.Security;
using Calvanex.Core.Security.OSHBinding;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

using JALNOTIX.Core.Security;



namespace Calvanex.Domain.LearningCenter {
    public class LearningCenterNodeActivationContext : LearningCenterActivationContext {
        IModule _module;
		ILocalNodeStartupRegistry _nodesStartupRegistry;
        public LearningCenterNodeActivationContext(IModule module, IModuleLocalClusterContext clusterContext,
			IConnectionStringProviderFactory connectionStringProviderFactory)
			: base(module, clusterContext, connectionStringProviderFactory) {
			if (clusterContext == null) throw new ArgumentNullException("clusterContext");

            this._module = module;
			_nodesStartupRegistry = clusterContext.GetStartupRegistry();
        }

        /// <summary>
        /// The default node gets null. Any other node gets the ActivationKey of its registry entry
        /// only when the registry holds that entry as a LocalNodeInfo, and null otherwise; the node
        /// name comparison is ordinal and ignores case.
        /// </summary>
        protected override string GetActivationKey() {
            var nodeName = _module.Context.NodeName;

            if (nodeName.Equals(Platform.DefaultNodeName, StringComparison.OrdinalIgnoreCase))
                return null;
            else {
				NodeInfo nodeInfo;
				if (_nodesStartupRegistry.AllNodes.TryGetValue(nodeName, out nodeInfo)) {
					var localNodeInfo = nodeInfo as LocalNodeInfo;
					if (localNodeInfo != null) return localNodeInfo.ActivationKey;
				}
				return null;
            }
        }

        public override IActivationKeyInfoProvider GetKeyInfoProvider() {
            return new CalvanexNodeActivationKeyInfoProvider(base.GetKeyInfoProvider());
        }

        protected override IActivationManager GetActivationManager(IActivationKeyAccessor keyAccessor) {
            return new OSHBNodeActivationManager(keyAccessor, GetKeyInfoProvider(), _module.Context);
        }
    }
}
