using System;

namespace Calvanex.Supervisor.Domain.Entities
{
    /// <summary>
    /// A row of GlobalStorage: one JSON document per key and node.
    /// </summary>
    public class KVPartition
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public Guid NodeId { get; set; }
    }
}
