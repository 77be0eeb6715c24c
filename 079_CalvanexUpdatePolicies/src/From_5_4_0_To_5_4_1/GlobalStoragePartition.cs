/*
 * Maps rows of the GlobalStorage table for OrmLite: a string key and a string value stored per
 * node id.
 */
using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.UpdatePolicies.From_5_4_0_To_5_4_1
{
    [Alias("GlobalStorage")]
    public class GlobalStoragePartition
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public Guid NodeId { get; set; }
    }
}
