using System.Web;
using System.Web.UI;
using System.Web.Mvc;

namespace Calvanex.Programs.Views.DistributionDocs 
{
    public class EditUserControl : ViewUserControl<DistributionDocsEditViewModel>
    { }
}
