/*
 * OrmLite directory row for a category on a node; ParentId is a nullable foreign key to the same
 * table, so a category can nest under another and a null ParentId marks a top-level one.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("UserMaterialCategories")]
	public class UserMaterialCategory : IDirectorySchema<int>
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		
		[Index]
        public string Name { get; set; }
        
		public bool IsActive { get; set; }

		public string IconFileName { get; set; }

		[ForeignKey(typeof(UserMaterialCategory))]
		public int? ParentId { get; set; }

		[ForeignKey(typeof(Node))]
		public Guid NodeId { get; set; }
	}
}
