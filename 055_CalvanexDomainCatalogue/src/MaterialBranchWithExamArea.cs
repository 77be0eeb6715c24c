using System;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// A material's branch and its exam area (a value of
    /// IMaterialCodesWithExamAreasProvider.GetAllMaterialIdsWithBranchesInfo).
    /// </summary>
    public class MaterialBranchWithExamArea
    {
        public Guid BranchId { get; set; }

        public string ExamArea { get; set; }
    }
}
