/*
 * Reads the active briefing materials for one node and the given sources in a single connection
 * and transaction, then sets each row's sharing state for that node. The rows go to the tree
 * builder with no locking, and the resulting WholeCatalogueDto is returned as object.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using System;
    using System.Data;
    using System.Linq;
    using Calvanex.Domain.Catalogue.Catalogue;
    using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
    using ServiceStack.OrmLite;

    /// <summary>
    /// This dude provides briefings catalogue
    /// </summary>
    public class OrmLiteBriefingsCatalogueProvider : IBriefingsCatalogueProvider
    {
        #region Fields

        private readonly ServiceStack.OrmLite.IDbConnectionFactory _connectionFactory;
        private readonly ICatalogueTreeBuilder _treeBuilder;
        private readonly Guid _nodeId;

        #endregion Fields

        #region Construction

        public OrmLiteBriefingsCatalogueProvider(
            ServiceStack.OrmLite.IDbConnectionFactory connectionFactory, ICatalogueTreeBuilder treeBuilder, Guid nodeId)
        {
            if (connectionFactory == null)
            {
                throw new ArgumentNullException("connectionFactory");
            }
            if (treeBuilder == null)
            {
                throw new ArgumentNullException("treeBuilder");
            }
            _connectionFactory = connectionFactory;
            _treeBuilder = treeBuilder;
            _nodeId = nodeId;
        }

        #endregion Construction

        #region Implementation

        /// <summary>
        /// An overridable per-row step; by default it calls
        /// OrmLiteWholeCatalogueProvider.SetSharingState with this node id and returns the same
        /// DTO.
        /// </summary>
        protected virtual MaterialBranchDto SetSharingState(MaterialBranchDto dto)
        {
            OrmLiteWholeCatalogueProvider.SetSharingState(dto, _nodeId);
            return dto;
        }

        public object GetBriefingsCatalogue(CourseSource[] sources)
        {
            using (var con = _connectionFactory.OpenDbConnection())
            using (con.OpenTransaction())
            {
                // Parameters are the material type, the sources as an SQL IN list and the node id.
                // The Select is lazy, so SetSharingState runs each time Build enumerates the rows,
                // which happens twice.
                var materialsDtoSet = con.Select<MaterialBranchDto>((CatalogueQueryParts.ActiveBriefingsQuery),
                  MaterialType.Material, new ServiceStack.OrmLite.SqlInValues(sources), this._nodeId
                  ).Select(SetSharingState);

                return _treeBuilder.Build(con, materialsDtoSet, CatalogueLockingPolicy.NoLocking);
            }
        }
        #endregion Implementation
    }
}
