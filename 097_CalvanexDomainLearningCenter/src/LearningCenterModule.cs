/*
 * Learning center module that plugs its own plugins, database, updater and activation contexts
 * into the Calvanex module base class, and creates its local cluster context on demand. The
 * activation context depends on whether this process runs the platform's default node.
 */
using System;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting.PHttp;
using Calvanex.Core;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.Security;
using log4net;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    public class LearningCenterModule : CalvanexMaterialsModule
    {
        private IModuleLocalClusterContext _localCluster;

        public LearningCenterModule(IModuleContext context, IModuleKernel kernel)
            : base(context, kernel)
        {
        }

        /// <summary>
        /// Created on the first read and reused after that; CreateActivationContext reads it, so
        /// activation triggers its creation.
        /// </summary>
        public IModuleLocalClusterContext LocalCluster
        {
            get
            {
                if (_localCluster == null)
                    _localCluster = CreateLocalClusterContext();

                return _localCluster;
            }
        }

        protected override Core.IModulePluginsContext CreatePluginsContext()
        {
            return new LearningCenterModulePluginsContext(this);
        }

        protected override IModuleDatabaseContext CreateDatabaseContext()
        {
            // The materials context is passed here so that the schema initializer can use it.
            return new LearningCenterModuleDatabaseContext(Context, Plugins, Materials);
        }

        public override IModuleUpdater GetUpdater()
        {
            return new LearningCenterModuleUpdater(this);
        }

        protected override IModuleActivationContext CreateActivationContext()
        {
            string nodeName = Context.NodeName;
            var connectionFactory = Database.ConnectionStringProviderFactory;

            // The name is compared without regard to case; the default node gets
            // LearningCenterActivationContext and every other node gets
            // LearningCenterNodeActivationContext.
            if (nodeName.Equals(JALNOTIX.Core.Platform.DefaultNodeName, StringComparison.OrdinalIgnoreCase))
                return new LearningCenterActivationContext(this, LocalCluster, connectionFactory);

            return new LearningCenterNodeActivationContext(this, LocalCluster, connectionFactory);
        }
    }
}
