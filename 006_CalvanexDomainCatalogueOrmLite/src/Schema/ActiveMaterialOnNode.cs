/*
 * OrmLite row linking a material to a node with an on/off flag; MaterialUniqueId and CatalogueType
 * are indexed for lookup, while ConcreteMaterialId and NodeId carry foreign key constraints.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("ActiveMaterialsOnNodes")]
	public class ActiveMaterialOnNode
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[Index]
		public Guid MaterialUniqueId { get; set; }

		[ForeignKey(typeof(Material))]
		public int ConcreteMaterialId { get; set; }

		public bool IsTurnedOn { get; set; }

		[ForeignKey(typeof(Node))]
		public Guid NodeId { get; set; }

		[Index]
		public MaterialType CatalogueType { get; set; }
	}
}
