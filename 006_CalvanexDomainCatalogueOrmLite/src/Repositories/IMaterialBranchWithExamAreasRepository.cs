/*
 * Repository exposing only GetAll, returning material branches with their exam areas.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public interface IMaterialBranchWithExamAreasRepository
    {
        ICollection<MaterialBranchWithExamAreasDto> GetAll();
    }
}
