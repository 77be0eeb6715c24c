using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Calvanex.CoursesManager.ViewModels;
using Calvanex.I18N;
using Calvanex.I18N.Domain;
using Calvanex.UI.Helpers;
using Calvanex.UI.LearningCenter.Helpers;
using Calvanex.Core.Mvc;

namespace Calvanex.CoursesManager.Views.Info
{
    public partial class TreeInfoPage : CalvanexViewPage<InfoViewModel>, IRequiresSessionState
    {
    }
}
