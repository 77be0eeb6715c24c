using System.Collections.Generic;
using System.Data;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface ICatalogueTreeBuilder
    {
        /// <summary>
        /// Works on a connection the caller has already opened. If showingPolicy is omitted, it
        /// defaults to CatalogueShowingPolicy.AllShowing.
        /// </summary>
        WholeCatalogueDto Build(IDbConnection conn, IEnumerable<MaterialBranchDto> selectedMaterialBranches, CatalogueLockingPolicy lockingPolicy, CatalogueShowingPolicy showingPolicy = CatalogueShowingPolicy.AllShowing);
    }
}
