using System.Web;

namespace Calvanex.Results.ViewModels
{
    /// <summary>
    /// A journal template to upload (Results/UploadJournalDialog): its name and file.
    /// </summary>
    public class UploadJournalDialogViewModel
    {
        public string Name { get; set; }

        public HttpPostedFileBase TemplateFile { get; set; }
    }
}
