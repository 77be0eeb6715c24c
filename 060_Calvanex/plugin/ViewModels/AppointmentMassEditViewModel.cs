namespace Calvanex.Appointments.ViewModels
{
    /// <summary>
    /// The mass edit of the selected appointments (Appointment/MassEditAppointments).
    /// </summary>
    public class AppointmentMassEditViewModel
    {
        public bool DoNotAddAppointmentsToGroup { get; set; }

        public bool isClearGroup { get; set; }

        public string ProfileNames { get; set; }
    }
}
