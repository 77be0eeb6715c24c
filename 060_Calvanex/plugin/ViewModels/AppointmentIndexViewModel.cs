using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Appointments.ViewModels
{
    /// <summary>
    /// The appointments page (Appointment/Index): the profile filter and its choices.
    /// </summary>
    public class AppointmentIndexViewModel
    {
        public int? ProfileId { get; set; }

        public IEnumerable<SelectListItem> Profiles { get; set; }

        public bool DoNotAddAppointmentsToGroup { get; set; }
    }
}
