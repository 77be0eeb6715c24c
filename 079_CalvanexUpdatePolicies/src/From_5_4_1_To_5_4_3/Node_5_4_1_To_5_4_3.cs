/*
 * Minimal mapping of the Nodes table; a non-null activation key marks a node as activated when
 * SMTP settings are copied.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.UpdatePolicies.From_5_4_1_To_5_4_3
{
    [Alias("Nodes")]
    public class Node_5_4_1_To_5_4_3
    {
        [PrimaryKey]
        public Guid Id { get; set; }

        public string ActivatableNodeActivationKey { get; set; }
    }
}
