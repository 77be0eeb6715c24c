using System.Web;
using System.Web.Mvc;
using System.Resources;
using System.Web.UI.HtmlControls;
using Calvanex.Auth.ViewModels;
using Calvanex.Auth.Views;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;
using Calvanex.I18N;

namespace Calvanex.Auth.Views.AuthUser
{
    /// <summary>
    /// Code-behind for the group selection view.
    /// </summary>
    public class SelectGroupPage : CalvanexViewPage<SelectGroupViewModel>
    {
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the configured profile is of another
        /// type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
    }
}
