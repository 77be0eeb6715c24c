namespace Calvanex.Appointments.ViewModels
{
    /// <summary>
    /// The appointment edited in the page's dialog (Appointment/Edit).
    /// </summary>
    public class AppointmentEditViewModel
    {
    }
}
