/*
 * OrmLite row with a long auto-increment key and four separately indexed columns; with no Alias,
 * the table takes the class name.
 */
using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	public class NormativeQuestionCacheEntry
	{
		[PrimaryKey, AutoIncrement]
		public long Id { get; set; }

		[Index]
		public virtual Guid NormativeId { get; set; }

		[Index]
		public virtual int NormativeVersion { get; set; }

		[Index]
		public virtual Guid QuestionId { get; set; }

		[Index]
		public virtual Guid ParentItemId { get; set; }
	}
}
