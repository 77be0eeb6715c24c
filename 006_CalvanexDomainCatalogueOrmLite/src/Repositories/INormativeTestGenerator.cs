/*
 * Generates a test for a normative-generated branch on a caller-supplied connection and returns an
 * int.
 */
using System.Data;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public interface INormativeTestGenerator
    {
        int Generate(IDbConnection db, GeneratedFromNormativesMaterialBranchDto branch);
    }
}
