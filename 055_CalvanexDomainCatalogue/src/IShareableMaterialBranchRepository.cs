/*
 * Repository of user material branches that can also set a branch's shared state.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    public interface IShareableMaterialBranchRepository<T> : IRepository<T, int> where T : UserMaterialBranch
    {
        void Share(T branch, bool shareState);
    }
}
