using System.Web.UI;

namespace Calvanex.Competition.Views.CompetitionTest
{
    public partial class TrainingQuestionPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Competition.ViewModels.CompetitionTrainingQuestionViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
    }
}
