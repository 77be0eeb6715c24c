/*
 * Kinds of catalogue branch. Each member's number is set explicitly, so reordering the members
 * does not change it.
 */
namespace Calvanex.Domain.Catalogue.OrmLite
{
    public enum BranchType
    {
        MaterialBranch = 0,
        CreatedByUserMaterialBranchWithCategoryId = 1,
        GeneratedByUserMaterialBranch = 2,
        GeneratedFromNormativeMaterialBranch = 3,
        ContainerBranch = 4
    }
}
