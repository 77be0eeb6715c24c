using System.Web;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// Incidents/Upload: the incident's fields and its PDF file.
    /// </summary>
    public class IncidentUploadViewModel : IncidentEditViewModel
    {
        public HttpPostedFileBase PdfFile { get; set; }
    }
}
