/*
 * OrmLite row for a named topic inside an excerpt, referenced by topic questions and topic
 * percents.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("NormativeExcerptTopics")]
	public class NormativeExcerptTopic
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public string Name { get; set; }

		[ForeignKey(typeof(NormativeExcerpt))]
		public int ExcerptId { get; set; }
	}
}
