/*
 * OrmLite directory row for a named profession on a node, with an active flag and an int key for
 * IDirectorySchema<int>.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
    [Alias("Professions")]
	public class Profession : IDirectorySchema<int>
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
        
        [Index]
        public string Name { get; set; }

        public bool IsActive { get; set; }

		[ForeignKey(typeof(Node))]
		public Guid NodeId { get; set; }
	}
}
