/*
 * Carries one value: the branch's count of generated versions.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class UpdateGeneratedVersionsCount
    {
        public int UserMaterialBranchGeneratedVersionsCount { get; set; }
    }
}
