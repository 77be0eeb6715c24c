using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Notification.Email.Scheduler
{
    /// <summary>
    /// A worker's next (or overdue) exam: who, where, what, why and when (NextDate in the
    /// DateFormat setting).
    /// </summary>
    public class Material
    {
        public int WorkerId { get; set; }

        public string WorkerFullName { get; set; }

        public string WorkerEmail { get; set; }

        public string Subdivision { get; set; }

        public string MaterialName { get; set; }

        public MaterialType MaterialType { get; set; }

        public string Cause { get; set; }

        public string NextDate { get; set; }
    }
}
