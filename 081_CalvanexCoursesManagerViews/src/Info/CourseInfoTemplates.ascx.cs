/*
 * Code-behind for a second InfoViewModel user control that gives its markup the same two
 * request-scoped values; nothing is cached, since both getters read Context directly.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Calvanex.CoursesManager.ViewModels;
using Calvanex.I18N;
using Calvanex.Core.Mvc;

namespace Calvanex.CoursesManager.Views.Info
{
    public partial class CourseInfoTemplatesUserControl : CalvanexViewUserControl<InfoViewModel>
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
                // A null profile passes through the cast as null, but a profile object that is not
                // a DefaultProfile throws InvalidCastException.
                return (DefaultProfile)Context.Profile;
            }
        }
    }
}
