using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Calvanex.Views.Shared
{
    public partial class BriefingTouchWithSidebarAndPanelMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
    }
}
