namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// An appointment (position) with the path of the group it belongs to.
    /// </summary>
    public class AppoinmentGroup
    {
        public int AppointmentId { get; set; }

        public string AppointmentName { get; set; }

        public string GroupPath { get; set; }
    }
}
