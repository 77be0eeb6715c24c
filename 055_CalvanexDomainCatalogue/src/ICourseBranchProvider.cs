using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// The course branches of the catalogue (its OrmLite implementation reads them from Branches).
    /// </summary>
    public interface ICourseBranchProvider : IEntityProvider<MaterialBranch, int>
    {
    }
}
