/*
 * Carries the four ticket settings of a user branch, named by the Branches column names that
 * UserMaterialBranchShortDto reaches through aliases.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class UpdateUserBranchDto
    {
        public int UserMaterialBranchGeneratedVersionsCount { get; set; }
        public int UserMaterialBranchQuestionsInTicket { get; set; }
        public int UserMaterialBranchAllowedMistakesCount { get; set; }
        public int UserMaterialBranchTicketsAmount { get; set; }
    }
}
