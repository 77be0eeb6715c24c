/*
 * Holds one appointment's id, name, group id and its profile alternative names as one string.
 */
namespace Calvanex.Monitoring.Exam.Scheduler
{
    public class ProfilesAppointmentName
    {
        public int AppointmentId { get; set; }
        public string AppointmentName { get; set; }
        public string ProfileAlternativeNames { get; set; }
        public int GroupId { get; set; }
    }
}
