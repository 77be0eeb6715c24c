using System.Web.UI;

namespace Calvanex.Competition.Views.ExamCompetitionChart
{
    public partial class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Competition.ViewModels.ExamCompetitionChartViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
    }
}
