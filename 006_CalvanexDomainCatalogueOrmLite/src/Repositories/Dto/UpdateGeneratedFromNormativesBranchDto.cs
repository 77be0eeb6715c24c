/*
 * Extends the generated-branch update with branch code, excerpt id, optional profession id and
 * optional parent id.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class UpdateGeneratedFromNormativesBranchDto : UpdateUserGeneratedBranchDto
    {
        public string MaterialBranchCode { get; set; }
        public int? GeneratedFromNormativesUserMaterialBranchProfessionId { get; set; }
        public int GeneratedFromNormativesUserMaterialBranchExcerptId { get; set; }
        /// <summary>
        /// GeneratedFromNormativesMaterialBranchDto.UpdateWith reads ParentId.Value, so it must be
        /// set.
        /// </summary>
        public int? ParentId { get; set; }
    }
}
