/*
 * Holds only a profile's id and name as settable properties, with no logic.
 */
namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class WorkerProfile
    {
        public string Name { get; set; }

        public int Id { get; set; }
    }
}
