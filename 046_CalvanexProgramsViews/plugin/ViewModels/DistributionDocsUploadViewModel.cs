using System.Web;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// DistributionDocs/Upload: the document's fields and its PDF file.
    /// </summary>
    public class DistributionDocsUploadViewModel : DistributionDocsEditViewModel
    {
        public HttpPostedFileBase PdfFile { get; set; }
    }
}
