/*
 * Totals across normatives: counts of normatives, questions, items, excerpts, and questions placed
 * in excerpts.
 */
namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class NormativesInfo
    {
        public virtual int TotalNormativesCount { get; set; }

        public virtual int TotalQuestionsCount { get; set; }

        public virtual int TotalItemsCount { get; set; }

        public virtual int TotalExcerptsCount { get; set; }

        public virtual int TotalExcerptsQuestionsCount { get; set; }
    }
}
