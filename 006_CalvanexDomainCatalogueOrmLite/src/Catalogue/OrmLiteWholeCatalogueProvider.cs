using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// The node's whole catalogue (IWholeCatalogueProvider, 055) over the catalogue tables, read as
    /// the briefings catalogue is (WholeCatalogueActiveMaterialsQuery, the tree builder), with one
    /// locking policy; the report engine (011) is handed one. Also the branch's sharing state for
    /// OrmLiteBriefingsCatalogueProvider.
    /// </summary>
    public class OrmLiteWholeCatalogueProvider : IWholeCatalogueProvider
    {
        private readonly IDbConnectionFactory _connectionFactory;
        private readonly ICatalogueTreeBuilder _treeBuilder;
        private readonly CatalogueLockingPolicy _lockingPolicy;
        private readonly Guid _nodeId;

        public OrmLiteWholeCatalogueProvider(IDbConnectionFactory connectionFactory, ICatalogueTreeBuilder treeBuilder,
            CatalogueLockingPolicy lockingPolicy, Guid nodeId)
        {
            if (connectionFactory == null) throw new ArgumentNullException("connectionFactory");
            if (treeBuilder == null) throw new ArgumentNullException("treeBuilder");
            _connectionFactory = connectionFactory;
            _treeBuilder = treeBuilder;
            _lockingPolicy = lockingPolicy;
            _nodeId = nodeId;
        }

        /// <summary>
        /// Each single type of the flag set is a catalogue type of the query; without questionnaires
        /// the questionnaire materials are left out.
        /// </summary>
        public object GetWholeCatalogue(MaterialType type, CourseSource[] sources, bool withQuestionnaire = true)
        {
            var types = Enum.GetValues(typeof(MaterialType)).Cast<MaterialType>()
                .Where(t => t != MaterialType.None && ((int)t & ((int)t - 1)) == 0 && type.HasFlag(t));
            var query = CatalogueQueryParts.WholeCatalogueActiveMaterialsQuery
                + (withQuestionnaire ? "" : CatalogueQueryParts.NotQuestionnaireMaterial);

            using (var con = _connectionFactory.OpenDbConnection())
            using (con.OpenTransaction())
            {
                var materials = con.Select<MaterialBranchDto>(query, new SqlInValues(types), new SqlInValues(sources), _nodeId)
                    .Select(dto => { SetSharingState(dto, _nodeId); return dto; });
                return _treeBuilder.Build(con, materials, _lockingPolicy);
            }
        }

        public IEnumerable<CatalogueScrollItem> GetWholeMappedCatalogue(MaterialType type, CourseSource[] sources, bool withQuestionnaire = true)
        {
            return new CatalogueScrollingListBuilder().BuildScrollableList((WholeCatalogueDto)GetWholeCatalogue(type, sources, withQuestionnaire));
        }

        /// <summary>
        /// No caller in the checkout says where the catalogue's JSON goes, so none is written.
        /// </summary>
        public void GenerateWholeCatalogueJson(MaterialType type, CourseSource[] sources)
        {
            throw new NotSupportedException("The whole catalogue's JSON file is not known.");
        }

        /// <summary>
        /// A branch no node created (commercial) is None; one this node created is OwnedShared when
        /// it is shared globally, else None; one another node created is Foreign.
        /// </summary>
        public static void SetSharingState(MaterialBranchDto dto, Guid nodeId)
        {
            if (dto.CreatorNodeId == null)
                dto.SharingState = MaterialBranchSharingState.None;
            else if (dto.CreatorNodeId == nodeId)
                dto.SharingState = dto.IsSharedGlobally == true ? MaterialBranchSharingState.OwnedShared : MaterialBranchSharingState.None;
            else
                dto.SharingState = MaterialBranchSharingState.Foreign;
        }
    }
}
