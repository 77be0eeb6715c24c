using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Appointments.ViewModels
{
    /// <summary>
    /// The appointment edited in the page's dialog (Appointment/Edit).
    /// </summary>
    public class AppointmentEditViewModel
    {
        public Appointment Appointment { get; set; }

        public string ProfilesList { get; set; }
    }
}
