/*
 * Supplies the learning-center node's local cluster context, whose startup node registry is an
 * OrmLite node repository built over the connection factory passed in at construction.
 */
using System;
using Calvanex.Core.Cluster.Local;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;

namespace Calvanex.Domain.LearningCenter.Cluster
{
    public class LearningCenterLocalClusterContext : CalvanexLocalClusterContext
    {
        private ServiceStack.OrmLite.IDbConnectionFactory _connFactory;

        public LearningCenterLocalClusterContext(IModuleContext ctx, ServiceStack.OrmLite.IDbConnectionFactory connFactory) : base(ctx)
        {
            // A null factory is rejected here, so CreateStartupRegistry can build its repository
            // without checking the field.
            if (connFactory == null)
            {
                throw new ArgumentNullException("connFactory");
            }

            _connFactory = connFactory;
        }

        /// <summary>
        /// Each call builds a new repository over the same stored factory; nothing is cached
        /// between calls.
        /// </summary>
        protected override INodesRepository CreateStartupRegistry()
        {
            return new OrmLiteNodeRepository(_connFactory);
        }
    }
}
