/*
 * Adds the material name to the key, type and code projection.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class GetMaterialUniqueIdWithNameDto : GetMaterialUniqueIdDto
    {
        public string Name { get; set; }
    }
}
