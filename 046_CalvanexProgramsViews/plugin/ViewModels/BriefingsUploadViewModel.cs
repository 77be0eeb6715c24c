using System.Web;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// BriefingsUpdate/Upload: the zip file of briefings to load.
    /// </summary>
    public class BriefingsUploadViewModel
    {
        public HttpPostedFileBase ZipFile { get; set; }
    }
}
