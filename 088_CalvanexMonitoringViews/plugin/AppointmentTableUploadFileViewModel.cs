using System.Web;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The upload form of AppointmentTable/FromFile: the appointment table's file.
    /// </summary>
    public class AppointmentTableUploadFileViewModel
    {
        public HttpPostedFileBase File { get; set; }
    }
}
