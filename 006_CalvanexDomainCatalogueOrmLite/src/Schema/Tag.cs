/*
 * OrmLite row for a named tag with an auto-increment key.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
    [Alias("Tags")]
	public class Tag
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		public virtual string Name { get; set; }
	}
}
