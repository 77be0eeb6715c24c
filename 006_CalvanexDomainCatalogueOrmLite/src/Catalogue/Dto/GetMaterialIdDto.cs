using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// The row id of a stored material version.
    /// </summary>
    [Alias("Materials")]
    public class GetMaterialIdDto
    {
        public int Id { get; set; }
    }
}
