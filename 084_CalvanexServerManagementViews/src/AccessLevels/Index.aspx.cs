using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Calvanex.Core.Mvc;
using Calvanex.ServerManagement.ViewModels;
using Calvanex.UI.LearningCenter.Helpers;
using Calvanex.Domain.LearningCenter.Entities;
using System.Web.Mvc;

namespace Calvanex.ServerManagement.Views.AccessLevels
{
    public partial class IndexPage : CalvanexViewPage<AccessLevelViewModel>
    {

    }
}
