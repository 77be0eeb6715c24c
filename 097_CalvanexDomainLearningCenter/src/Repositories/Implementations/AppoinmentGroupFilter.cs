using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Which appointments the appointment/group pairs are read for.
    /// </summary>
    public class AppoinmentGroupFilter
    {
        public ICollection<int> AppointmentIds { get; set; }
    }
}
