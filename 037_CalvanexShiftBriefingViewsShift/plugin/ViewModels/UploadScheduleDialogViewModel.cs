using System.Web;

namespace Calvanex.ShiftBriefing.ViewModels
{
    /// <summary>
    /// A schedule template to upload (Shift/UploadScheduleDialog): its name and file.
    /// </summary>
    public class UploadScheduleDialogViewModel
    {
        public string Name { get; set; }

        public HttpPostedFileBase TemplateFile { get; set; }
    }
}
