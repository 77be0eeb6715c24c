/*
 * One parsed row of the flattened profession query. InsctructionId is null when the query returned
 * the 'empty' marker for the instruction.
 */
namespace Calvanex.Briefing.UpdatePolicies.From_3_6_0_To_3_6_1
{
    public class DataRow
    {
        public int Id { get; set; }
        public int MainBriefingId { get; set; }
        public string MainBriefingName { get; set; }
        public int MainBriefingPeriod { get; set; }
        public int MainBriefingQuestionInTicket { get; set; }
        public int? InsctructionId { get; set; }
    }
}
