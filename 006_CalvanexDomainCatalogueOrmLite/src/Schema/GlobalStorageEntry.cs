/*
 * OrmLite row storing a string key and value per node, with NodeId as a foreign key.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("GlobalStorage")]
	public class GlobalStorageEntry
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public string Key { get; set; }
		public string Value { get; set; }

		[ForeignKey(typeof(Node))]
		public Guid NodeId { get; set; }
	}
}
