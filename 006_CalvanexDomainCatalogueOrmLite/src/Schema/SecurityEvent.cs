/*
 * OrmLite row for a logged security event; timestamp, type, login, IP address and node are indexed
 * for filtering, while content, privacy flag and sort order are not.
 */
using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("SecurityEvents")]
	public class SecurityEvent
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[Index]
		public DateTime TimeStamp { get; set; }

		[Index]
		public SecurityEventType EventType { get; set; }

		[Index]
		public string SystemUserLogin { get; set; }

		[Index]
		public string IpAddress { get; set; }

		public bool IsPrivate { get; set; }

		public string EventContent { get; set; }

		[Index]
		public Guid? NodeId { get; set; }

		public int SortOrder { get; set; }
	}
}
