/*
 * Takes the return URL from the request first, then from ViewData, else uses a fixed default, and
 * passes it through AuthCookieManager to get the user cookie's name and path.
 */
using Calvanex.Domain.Exam.Auth;
using JALNOTIX.Core.Web;

namespace Calvanex.Domain.LearningCenter.Mvc
{
    public class AuthCookieManagerUserController : UserController
    {
        protected override string UserCookieName
        {
            get { return AuthCookieManager.GetNameByUrl(Request["returnUrl"] ?? (string)ViewData["returnUrl"] ?? "userCookie"); }
        }

        protected override string UserCookiePath
        {
            get { return AuthCookieManager.GetPathByUrl(Request["returnUrl"] ?? (string)ViewData["returnUrl"] ?? "/"); }
        }
    }
}
