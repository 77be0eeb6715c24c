/*
 * Plain pairing of a worker with a profession name.
 */
namespace Calvanex.Briefing.Domain.Entities
{
    public class WorkerProfession
    {
        public Worker Worker { get; set; }
        public string ProfessionName { get; set; }
    }
}
