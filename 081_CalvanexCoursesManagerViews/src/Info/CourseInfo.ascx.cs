/*
 * Code-behind for a user control bound to an InfoViewModel that gives its markup the current
 * request's application object and user profile; each property reads the request context again
 * whenever it is used.
 */
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Calvanex.CoursesManager.ViewModels;
using Calvanex.I18N;
using Calvanex.UI;
using Calvanex.UI.Helpers;
using Calvanex.Core.Mvc;

namespace Calvanex.CoursesManager.Views.Info
{
    public partial class CourseInfoUserControl : CalvanexViewUserControl<InfoViewModel>
    {
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        protected DefaultProfile Profile
        {
            get
            {
                // This is an explicit cast, so a null profile comes back as null and a profile of
                // any other type throws InvalidCastException.
                return (DefaultProfile)Context.Profile;
            }
        }
    }
}
