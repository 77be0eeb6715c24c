/*
 * Holds two totals: the number of excerpts and of their questions.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class GetExcerptsStatisticsDto
    {
        public virtual int TotalExcerptsCount { get; set; }
        public virtual int TotalExcerptsQuestionsCount { get; set; }
    }
}
