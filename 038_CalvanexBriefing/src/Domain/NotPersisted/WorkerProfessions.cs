/*
 * Holds a profession's id and name, plus a flag marking it primary; no behavior.
 */
namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class WorkerProfessions
    {
        public bool IsPrimary { get; set; }

        public string Name { get; set; }

        public int Id { get; set; }
    }
}
