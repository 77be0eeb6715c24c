/*
 * OrmLite table mappings for the event store: Events holds journal entries with auto-increment ids
 * and an indexed journal, and Offsets holds each consumer's position in each journal.
 */
using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.EventStore
{
    [Alias("Events")]
    public class EsEvent
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public DateTime CreatedBy { get; set; }
        public string Content { get; set; }
        [Index]
        public string Journal { get; set; }
    }

    [Alias("Offsets")]
    public class EsOffset
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public DateTime CreatedBy { get; set; }
        public DateTime? LastUpdated { get; set; }
        public string ConsumerIdentity { get; set; }
        public string Journal { get; set; }
        /// <summary>
        /// Highest event id committed by this consumer for the journal; 0 before the first commit.
        /// </summary>
        public int Value { get; set; }
    }
}
