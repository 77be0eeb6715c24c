/*
 * Holds a profession reference's id, owning worker id and whether it is marked primary.
 */
namespace Calvanex.Briefing.UpdatePolicies.From_3_2_0_To_3_2_3
{
    public class ProfessionReferencePartition
    {
        public int Id { get; set; }
        public int WorkerId { get; set; }
        public bool IsPrimary { get; set; }
    }
}
