using System.Web;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// Instructions/FileUpload: the instruction's fields and its file.
    /// </summary>
    public class InstructionsFileUploadViewModel : InstructionsEditViewModel
    {
        public HttpPostedFileBase File { get; set; }
    }
}
