/*
 * Links an exam area code to a material code and a branch integer key.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class MaterialCodeWithExamAreaDto
    {
        public string ExamAreaCode { get; set; }
        public string MaterialCode { get; set; }
        public int MaterialBranchId { get; set; }
    }
}
