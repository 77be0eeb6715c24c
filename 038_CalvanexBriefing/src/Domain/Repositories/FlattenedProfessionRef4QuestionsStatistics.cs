/*
 * Pairs a profession id with its briefing ids as a comma-joined string.
 */
namespace Calvanex.Briefing.Domain.Repositories
{
    public class FlattenedProfessionRef4QuestionsStatistics
    {
        public int ProfessionId { get; set; }

        public string Briefings { get; set; }
    }
}
