/*
 * Branches row for a branch generated from normative excerpts, extending the short branch row with
 * excerpt, profession and ticket-count columns plus excerpt and profession display names. The
 * two-argument constructor builds it from an insert DTO and the key of the new row, and UpdateWith
 * later applies an update DTO together with the looked-up excerpt and profession.
 */
using Calvanex.Domain.Catalogue.Entities;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class GeneratedFromNormativesMaterialBranchDto : UserMaterialBranchShortDto
    {
        public GeneratedFromNormativesMaterialBranchDto()
        {
        }

        /// <summary>
        /// Copies the shared fields from the insert DTO; IsSharedGlobally, GeneratedVersionsCount,
        /// TopicsDistributionType, CreatedByUserMaterialBranchType, CurrentTicketsCount and both
        /// display names keep their defaults.
        /// </summary>
        public GeneratedFromNormativesMaterialBranchDto(int id, GeneratedFromNormativesMaterialBranchInsertDto insertDto)
        {
            this.Id = id;
            this.UniqueId = insertDto.UniqueId;
            this.Code = insertDto.Code;
            this.Name = insertDto.Name;
            this.Order = insertDto.Order;
            this.ParentId = insertDto.ParentId;
            this.CreatorNodeId = insertDto.CreatorNodeId;
            this.TicketsAmount = insertDto.TicketsAmount;
            this.QuestionsInTicket = insertDto.QuestionsInTicket;
            this.AllowedMistakesCount = insertDto.AllowedMistakesCount;
            this.ExcerptId = insertDto.ExcerptId;
            this.ProfessionId = insertDto.ProfessionId;
        }

        [Alias("GeneratedFromNormativesUserMaterialBranchProfessionId")]
        public int? ProfessionId { get; set; }

        [Alias("GeneratedFromNormativesUserMaterialBranchExcerptId")]
        public int ExcerptId { get; set; }

        [Alias("CourseTicketsCount")]
        public int? CurrentTicketsCount { get; set; }
        public string ExcerptName { get; set; }
        public string ProfessionName { get; set; }

        public void UpdateWith(UpdateGeneratedFromNormativesBranchDto updateDto, NormativeExcerpt excerpt, Profession profession)
        {
            this.Code = updateDto.MaterialBranchCode;
            this.Name = updateDto.Name;
            this.TicketsAmount = updateDto.UserMaterialBranchTicketsAmount;
            this.AllowedMistakesCount = updateDto.UserMaterialBranchAllowedMistakesCount;
            this.QuestionsInTicket = updateDto.UserMaterialBranchQuestionsInTicket;
            this.ExcerptId = updateDto.GeneratedFromNormativesUserMaterialBranchExcerptId;
            this.ProfessionId = updateDto.GeneratedFromNormativesUserMaterialBranchProfessionId;
            // ParentId.Value throws InvalidOperationException when the update carries no parent,
            // so callers must set it before calling.
            this.ParentId = updateDto.ParentId.Value;
            // excerpt is dereferenced directly, while a null profession just leaves ProfessionName
            // null.
            this.ExcerptName = excerpt.Name;
            this.ProfessionName = profession?.Name;
        }
    }
}
