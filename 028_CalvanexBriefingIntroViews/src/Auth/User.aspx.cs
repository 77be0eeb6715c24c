/*
 * Constructs the registration form page, setting its virtual path and, once per type, the file
 * dependencies (master page and the page itself) that FrameworkInitialize attaches to every
 * instance.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Briefing.Intro.ViewModels;

namespace Calvanex.Briefing.Intro.Views.Auth
{
    public partial class UserPage : CalvanexViewPage<CreateUserViewModel>
    {
		public UserPage()
        {
           AppRelativeVirtualPath = "~/Views/Auth/User.aspx";
           // The flag is static, so later instances reuse the stored dependencies.
           if (!__initialized)
           {
               var dependencies = new string[]
               {
                   "/Views/Shared/BriefingIntroUser.master",
                   "~/Views/Auth/User.aspx",
               };
               __fileDependencies = GetWrappedFileDependencies(dependencies);
               __initialized = true;
           }
        }
    }
}
