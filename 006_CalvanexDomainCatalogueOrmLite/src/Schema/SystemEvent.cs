/*
 * OrmLite row in table systemevents; Id has only AutoIncrement but is the key by OrmLite's naming
 * convention, and no column here is indexed.
 */
using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("systemevents")]
	public class SystemEvent
	{
		[AutoIncrement]
		public int Id { get; set; }

		public Calvanex.Domain.Catalogue.NonPersisted.SystemEventType Type { get; set; }
		public string Name { get; set; }
		public string Login { get; set; }
		public string IpAddress { get; set; }
		public DateTime TimeStamp { get; set; }
		public Guid NodeId { get; set; }
		public int SortOrder { get; set; }
	}
}
