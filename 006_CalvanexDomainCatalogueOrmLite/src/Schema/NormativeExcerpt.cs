/*
 * OrmLite row for a named excerpt on a node; topics refer to it through their ExcerptId foreign
 * key.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("NormativeExcerpts")]
	public class NormativeExcerpt
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public string Name { get; set; }

		[ForeignKey(typeof(Node))]
		public Guid NodeId { get; set; }
	}
}
