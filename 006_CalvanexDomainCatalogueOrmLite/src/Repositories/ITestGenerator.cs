/*
 * Generates tests for a user material branch on a given connection. It can work from several test
 * entries, from one entry with a topic-name-to-double distribution, or as a fake; each returns an
 * int.
 */
using System.Collections.Generic;
using System.Data;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public interface ITestGenerator
    {
        int Generate(IDbConnection db, UserMaterialBranchShortDto branch, IEnumerable<TestEntry> testEntries);
        int Generate(IDbConnection db, UserMaterialBranchShortDto branch, TestEntry testEntire, IDictionary<string, double> topicsDistribution);
        int GenerateFake(IDbConnection db, UserMaterialBranchShortDto branch);
    }
}
