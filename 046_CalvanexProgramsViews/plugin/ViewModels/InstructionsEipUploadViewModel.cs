using System.Web;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// Instructions/EipUpload: the instruction's fields and its EIP file.
    /// </summary>
    public class InstructionsEipUploadViewModel : InstructionsEditViewModel
    {
        public HttpPostedFileBase EipFile { get; set; }
    }
}
