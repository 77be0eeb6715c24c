/*
 * Code-behind for an MVC view user control with no typed model that gives its markup the current
 * request's application object and user profile.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Calvanex.CoursesManager.Views.SubscriptionPage
{
    public partial class CatalogueSubscriptionTemplatesUserControl : ViewUserControl
    {
        protected HttpApplication ApplicationInstance {
            get {
                return Context.ApplicationInstance;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast returns null for a null profile and throws InvalidCastException for any
                // profile that is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
