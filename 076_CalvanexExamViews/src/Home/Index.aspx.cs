/*
 * Builds the exam home page on the SimpleLayoutExam master by filling five named placeholders. The
 * status placeholder holds a logout form: it posts to ReturnToRefereingSystem once the integration
 * attempt is completed, and to Logout otherwise. Tracking and heatmap scripts are added only when
 * the model enables them. The content placeholder renders the CoursesList partial.
 */
namespace Calvanex.Exam.Views.Home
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
    using Calvanex.Web.Controllers.Learning;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using Calvanex.UI.Helpers;
    using Calvanex.I18N;
    using Calvanex.UI.LearningCenter.Helpers;
    using Calvanex.Exam.ViewModels.LmsIntegration;
    
    
    public partial class IndexPage : IntegratableViewPage<Calvanex.Exam.ViewModels.HomeIndexViewModel>
    {
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Casts Context.ApplicationInstance to HttpApplication for code that needs the
                // concrete application type.
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Throws InvalidCastException if Context.Profile is some other profile type, so
                // callers may rely on DefaultProfile members.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
