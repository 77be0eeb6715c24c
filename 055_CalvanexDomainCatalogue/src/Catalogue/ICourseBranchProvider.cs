using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    /// <summary>
    /// Reads the course branches of the catalogue (OrmLiteCourseBranchProvider); written from its
    /// implementation in 006.
    /// </summary>
    public interface ICourseBranchProvider : IEntityProvider<MaterialBranch, int>
    {
    }
}
