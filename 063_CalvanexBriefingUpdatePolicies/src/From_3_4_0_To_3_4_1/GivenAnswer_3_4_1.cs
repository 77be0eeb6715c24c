/*
 * Holds a given answer's id, question text and the hash computed from that text.
 */
namespace Calvanex.Briefing.UpdatePolicies.From_3_4_0_To_3_4_1
{
    public class GivenAnswer_3_4_1
    {
        public int Id { get; set; }
        public string QuestionText { get; set; }
        public string QuestionTextHash { get; set; }
    }
}
