using System.Linq.Expressions;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.ServerManagement.ViewModels;
using Calvanex.UI.Helpers;

namespace Calvanex.ServerManagement.Views.SystemUser
{
    public partial class ListPage : CalvanexViewPage<SystemUserViewModel>
    {
    }
}
