/*
 * Adds an empty static constructor to the partial MobileAppMasterPage, whose placeholders and
 * control tree are set up in its designer part.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex;
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using Calvanex.Prepare.ViewModels.Content;
using Calvanex.UI;
using Calvanex.UI.Helpers;

namespace Calvanex.Prepare.Views.Shared
{
    public partial class MobileAppMasterPage : CalvanexViewMasterPage<MobileAppViewModel>
    {
        /// <summary>
        /// Its body is empty, so the static fields keep their default values here.
        /// </summary>
        static MobileAppMasterPage()
        {
        }
    }
}
