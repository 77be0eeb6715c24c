/*
 * Update shape for ActiveMaterialsOnNodes, carrying a concrete material id and whether it is
 * turned on.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("ActiveMaterialsOnNodes")]
    public class UpdateActiveMaterialOnNodeDto
    {
        public int ConcreteMaterialId { get; set; }
        public bool IsTurnedOn { get; set; }
    }
}
