/*
 * Extends the question and topic id pair with topic name, file name and percent.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class GetGeneratedFromNormativesQuestionsDistributionDto : GetNormativeExcerptQuestionsDto
    {
        public string TopicName { get; set; }
        public string FileName { get; set; }
        public double Percent { get; set; }
    }
}
