/*
 * Carries one row's Id and Name between the reader and the batched update.
 */
namespace Calvanex.Briefing.UpdatePolicies.From_3_1_1_To_3_1_3
{
    public class NamedEntity
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
