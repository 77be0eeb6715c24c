using System.Collections.Generic;

namespace Calvanex.Monitoring.Exam.Scheduler
{
    /// <summary>
    /// An appointment in one group with the alternative names of its profiles.
    /// </summary>
    public class ProfilesByAppointmentResult
    {
        public int AppointmentId { get; set; }

        public string AppointmentName { get; set; }

        public List<string> ProfileAlternativeNames { get; set; }

        public int GroupId { get; set; }
    }
}
