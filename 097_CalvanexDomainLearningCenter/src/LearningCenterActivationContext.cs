/*
 * Activation context for learning center modules that also hands out a node activator. It asks the
 * cluster context for the local node startup registry once, in the constructor, and each
 * GetNodesActivator call builds a new DefaultLocalNodeActivator from the base key accessor and
 * that registry.
 */
using System.Security.Cryptography;

using NHibernate;
using NHibernate.Criterion;

using Calvanex.Configuration;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.Security;
using Calvanex.Core.Security.OSHBinding;
using Calvanex.Domain.LearningCenter.Entities;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

using JALNOTIX.Core.Security;


namespace Calvanex.Domain.LearningCenter {
    public class LearningCenterActivationContext : CalvanexModuleActivationContext {
		ILocalNodeStartupRegistry _startupRegistry;
        public LearningCenterActivationContext(IModule module, IModuleLocalClusterContext clusterContext,
			IConnectionStringProviderFactory connectionStringProviderFactory)
            : base(module, connectionStringProviderFactory) {
			
			_startupRegistry = clusterContext.GetStartupRegistry();
        }
		
		public virtual ILocalNodeActivator GetNodesActivator() {
			return new DefaultLocalNodeActivator(KeyAccessor, _startupRegistry);
        }
    }
}
