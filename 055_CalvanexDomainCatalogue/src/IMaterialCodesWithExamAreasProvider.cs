/*
 * Relates material codes and material ids to exam areas in several shapes: grouped by string key
 * with codes, Guids or branch ids, keyed by material Guid with branch details, and the exam areas
 * for one code.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue
{
    public interface IMaterialCodesWithExamAreasProvider
    {
        IDictionary<string, IEnumerable<string>> GetAllMaterialCodes();
        IDictionary<string, IEnumerable<Guid>> GetAllExamAreasWithMaterialIds();
        IDictionary<string, IEnumerable<ExamAreaWithBranchId>> GetAllMaterialCodesWithBranchesInfo();
        IDictionary<Guid, MaterialBranchWithExamArea> GetAllMaterialIdsWithBranchesInfo();
        IEnumerable<string> GetExamAreasByMaterialCode(string code);
    }
}
