using System;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// An exam area and the branch it belongs to (a value of
    /// IMaterialCodesWithExamAreasProvider.GetAllMaterialCodesWithBranchesInfo).
    /// </summary>
    public class ExamAreaWithBranchId
    {
        public string ExamArea { get; set; }

        public Guid BranchId { get; set; }
    }
}
