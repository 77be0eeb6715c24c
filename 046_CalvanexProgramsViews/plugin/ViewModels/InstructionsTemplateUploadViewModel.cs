using System.Web;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// Instructions/QuestionTmplateUpload: the instruction and the question template file to load
    /// into it.
    /// </summary>
    public class InstructionsTemplateUploadViewModel
    {
        public int Id { get; set; }

        public HttpPostedFileBase File { get; set; }
    }
}
