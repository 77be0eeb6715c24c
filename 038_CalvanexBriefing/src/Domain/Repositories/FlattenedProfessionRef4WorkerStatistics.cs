/*
 * Pairs a profession id with its workers, held as a single string.
 */
namespace Calvanex.Briefing.Domain.Repositories
{
    public class FlattenedProfessionRef4WorkerStatistics
    {
        public int ProfessionId { get; set; }

        public string Workers { get; set; }
    }
}
