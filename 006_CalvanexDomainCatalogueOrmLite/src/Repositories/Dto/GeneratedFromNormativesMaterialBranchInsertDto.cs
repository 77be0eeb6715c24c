/*
 * Insert shape for a normatives-generated branch: the base insert columns plus a required excerpt
 * id and an optional profession id, each under its column alias.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class GeneratedFromNormativesMaterialBranchInsertDto : UserMaterialBranchInsertDto
    {
        [Alias("GeneratedFromNormativesUserMaterialBranchProfessionId")]
        public int? ProfessionId { get; set; }

        [Alias("GeneratedFromNormativesUserMaterialBranchExcerptId")]
        public int ExcerptId { get; set; }
    }
}
