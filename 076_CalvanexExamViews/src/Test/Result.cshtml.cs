using System.Web.SessionState;
using Calvanex.Exam.ViewModels;
using Calvanex.I18N;
using Calvanex.UI.Helpers;
using Calvanex.Web.Controllers.Learning;

namespace Calvanex.Exam.Views.Test
{
    /// <summary>
    /// IRequiresSessionState is a marker that gives this page read-write session state access.
    /// </summary>
    public partial class ResultPage: IntegratableViewPage<TestResultsViewModel>,  IRequiresSessionState
    {
    }
}
