using System;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// The whole catalogue's view of a branch's sharing: written from its caller
    /// (OrmLiteBriefingsCatalogueProvider), with only the member it calls.
    /// </summary>
    public class OrmLiteWholeCatalogueProvider
    {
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
