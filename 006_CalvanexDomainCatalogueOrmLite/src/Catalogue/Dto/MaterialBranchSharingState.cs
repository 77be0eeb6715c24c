/*
 * Sharing state of a material branch, serialized inside MaterialBranchDto under sharingState.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    public enum MaterialBranchSharingState
    {
        None = 0, 
        OwnedShared = 1, 
        Foreign = 2, 
    }
}
