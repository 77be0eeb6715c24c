/*
 * OrmLite row tying a question, by indexed Guid, to an excerpt topic and to a Material row through
 * foreign keys on both ids.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{

	[Alias("NormativeExcerptTopicQuestions")]
	public class NormativeExcerptTopicQuestion
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[ForeignKey(typeof(NormativeExcerptTopic))]
		public int NormativeExcerptTopicId { get; set; }

		[Index]
		public Guid QuestionId { get; set; }

		[ForeignKey(typeof(Material))]
		public int ConcreteNormativeId { get; set; }
	}
}
