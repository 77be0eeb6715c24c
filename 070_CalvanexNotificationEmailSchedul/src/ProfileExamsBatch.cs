using System.Collections.Generic;

namespace Calvanex.Notification.Email.Scheduler
{
    /// <summary>
    /// What the briefing node answers on /Admin/ExamsNotifications (JSON): its own URL and the
    /// exams whose workers and responsibles are to be notified.
    /// </summary>
    public class ProfileExamsBatch
    {
        public string NodeUrl { get; set; }

        public List<MaterialResult> Exams { get; set; } = new List<MaterialResult>();
    }
}
