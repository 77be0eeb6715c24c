/*
 * Shows a localized close-window message, centred under the logo, inside the Popup master page.
 * The page has no model, so it is a plain ViewPage. Its designer half fills the head, CSS and body
 * placeholders in turn. This half only exposes the current application and profile with concrete
 * types.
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
    using Calvanex.Exam.ViewModels.LmsIntegration;

    
    
    public partial class CloseWindowPage : System.Web.Mvc.ViewPage
    {
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Same cast as on the other exam views; it fails if the running application is not
                // an HttpApplication.
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Casts the request profile to DefaultProfile; a mismatch throws rather than
                // returning null.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
