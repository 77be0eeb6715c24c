/*
 * Renders the shared "finish exam" link and a hidden POST form that ends the exam session. The
 * form's action depends on the integration state: Exited posts to ReturnToRefereingSystem, and any
 * other state posts to Logout, both on Home with oid "Exam". The inline logout() function submits
 * the form with id logout-form. Both the link's href and its onclick call that function. All
 * output is written by __RenderTree, which FrameworkInitialize registers as the render delegate.
 */
namespace Calvanex.Exam.Views.Shared
{
    using System;
	using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
	using System.Web.UI;

    public class ExamLogoutUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<Object>
    {
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

        public ExamLogoutUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Shared/ExamLogout.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }

        private void __RenderTree(HtmlTextWriter __output, Control parameterContainer)
        {
            // Exited is checked first; every other value of IntegrationState, whatever it is,
            // leads to Logout.
            if (IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.Exited)
            {
#line 21 "d:\projects\calvanex\main_v5\calvanex.exam\views\Shared\ExamLogout.ascx"
            // Opening and then immediately disposing the form leaves an empty form element, so
            // only the action URL and its route values reach the server.
            Html.BeginForm("ReturnToRefereingSystem", "Home", new { oid = "Exam" }, FormMethod.Post, new { id = "logout-form", autocomplete = "off" }).Dispose();
#line default
#line hidden
            }
            else
            {
#line 23 "d:\projects\calvanex\main_v5\calvanex.exam\views\Shared\ExamLogout.ascx"
            Html.BeginForm("Logout", "Home", new { oid = "Exam" }, FormMethod.Post, new { id = "logout-form", autocomplete = "off" }).Dispose();
#line default
#line hidden
            }
            // Both the href and the onclick attribute invoke logout(); the script's selector
            // depends on the form id logout-form written above.
            __output.Write("<script type=\"text/javascript\">\n    function logout() { $('#logout-form')[0].submit() }\n</script>\n\n\n<a class=\"status-link\" href=\"javascript: logout()\" onclick=\"logout()\">\n    <table>\n        <tr>\n            <td><div class=\"icon icon-finish-flag\"></div></td>\n            <td class=\"text\">");
            __output.Write(I18N.Calvanex.Exam.FinishExam);
            __output.Write("</td>\n        </tr>\n    </table>\n</a>");
        }

        /// <summary>
        /// Attaches the render delegate after base initialization, so rendering goes through
        /// __RenderTree.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        private void __BuildControlTree(ExamLogoutUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__RenderTree));
        }

        /// <summary>
        /// Static state shared across all instances, holding the init flag, string resource and
        /// AutoHandlers value.
        /// </summary>
        static bool __initialized;
        static object __stringResource;
        static int __autoHandlers;
    }
}
