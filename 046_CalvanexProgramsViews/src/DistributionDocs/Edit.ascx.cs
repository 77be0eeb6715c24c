using System.Web;
using System.Web.UI;
using System.Web.Mvc;

namespace Calvanex.Programs.Views.DistributionDocs 
{
    public partial class EditUserControl : ViewUserControl<DistributionDocsEditViewModel>
    { }
}
