/*
 * Draws the exam-mode course picker, through the render method in this class's designer half. The
 * page script reads SCORM suspend data to see whether the preliminary exam was passed. It asks the
 * LMS service whether an activation code is needed before starting an exam. This half adds typed
 * access to the request's application and profile.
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
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;
    
    
    public partial class ExamScormCoursesTreeUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.ScormHomeIndexViewModel>
    {
        /// <summary>
        /// Returns the request's Context.ApplicationInstance, cast to HttpApplication.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // An explicit cast: it throws InvalidCastException unless the request's profile is
                // a DefaultProfile, and a null profile comes back as null.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
