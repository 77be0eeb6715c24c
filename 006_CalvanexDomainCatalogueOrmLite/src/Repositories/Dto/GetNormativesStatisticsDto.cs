/*
 * Holds three normative totals, normatives, questions and items, as virtual properties.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class GetNormativesStatisticsDto
    {
        public virtual int TotalNormativesCount { get; set; }

        public virtual int TotalQuestionsCount { get; set; }

        public virtual int TotalItemsCount { get; set; }
    }
}
