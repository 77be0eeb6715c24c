/*
 * Maps rows of the table aliased as GlobalStorage to key/value pairs tagged with a node id.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.UpdatePolicies.From_5_4_1_To_5_4_3
{
    [Alias("GlobalStorage")]
    public class GlobalStoragePartition_5_4_1_To_5_4_3
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public Guid NodeId { get; set; }
    }
}
