/*
 * Carries a topic's id and name together with its percent share.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class GetGeneratedFromNormativesTopicsDistributionDto
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public double Percent { get; set; }
    }
}
