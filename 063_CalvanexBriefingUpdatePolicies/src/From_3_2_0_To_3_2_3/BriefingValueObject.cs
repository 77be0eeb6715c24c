/*
 * Holds the id, name and unique id of one briefing row read by the migration.
 */
using System;

namespace Calvanex.Briefing.UpdatePolicies.From_3_2_0_To_3_2_3
{
    public class BriefingValueObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public Guid UniqueId { get; set; }
    }
}
