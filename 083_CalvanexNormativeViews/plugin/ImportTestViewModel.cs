using System.Web;

namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The package upload form of NormativeTest/Import.
    /// </summary>
    public class ImportTestViewModel
    {
        public HttpPostedFileBase Package { get; set; }
    }
}
