using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Core.Mvc;
namespace Calvanex.MaterialsManagement.Views.Trainings
{
    public partial class IndexPage : CalvanexViewPage { }
}
