/*
 * Renders one exam question inside the LMS window, with a timer, question navigation and an answer
 * form. A positive TimeLimit with TimeLimitType above 1 makes the clock count down. For example,
 * 60 starts UpdateClock(59, false) after 950 ms. Otherwise the clock counts up from TimeLimit + 1.
 * Answers and Stop go through JSONP calls that replace the page content.
 */
namespace Calvanex.Exam.Views.LmsIntegration
{
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Routing;
    using Calvanex.UI;
    using Calvanex.Core;
    using Calvanex.Core.Extensibility;
    using Calvanex.Exam.ViewModels;
    using Calvanex.Web.Controllers.ViewModels;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using Calvanex.UI.Helpers;
    using Calvanex.I18N;
    using Calvanex.Exam.Helpers;
    
    
    public partial class ExamQuestionUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel<Calvanex.Web.Controllers.ViewModels.TestViewModel>>
    {
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Returns the request's application object with its concrete type.
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Casts the request profile; any profile type other than DefaultProfile throws.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
