/*
 * Writes the head resources for LMS-integration pages. It places the model's LmsCss text inline in
 * a style block and adds a favicon whose version-suffixed URL is built from CalvanexPath. It then
 * renders any extensions at the /calvanex/exam/lms/css point, passing CalvanexPath as Prefix. The
 * model is the appearance view model wrapped in the LMS integration model.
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
    
    
    public partial class CssLinksUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationAppearanceViewModel>>
    {
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Gives typed access to the running application object for this request.
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // An explicit cast to DefaultProfile, so a different profile type throws
                // InvalidCastException here.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
