/*
 * Renders the "finish exam" link for the private area, together with an empty POST form that the
 * link submits. The form's target depends on the integration state. When the state is Exited it
 * posts to ReturnToRefereingSystem, and in any other state it posts to Logout, both on the Home
 * controller with route value oid "Exam". The inline logout() script submits the form by its id,
 * logout-form. The anchor calls that function from its onclick handler.
 */
namespace Calvanex.Exam.Views.Private
{
    using System;
	using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
	using System.Web.UI;

    /// <summary>
    /// Calvanex.Exam.Views.Private.LogoutUserControl
    /// </summary>
    public class LogoutUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<Object>
    {
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

        public LogoutUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Private/Logout.ascx";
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
            // Exited is the only state that returns to the referring system; every other state,
            // including any added later, falls to the Logout branch.
            if (IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.Exited)
            {
#line 24 "d:\projects\calvanex\main_v5\calvanex.exam\views\Private\Logout.ascx"
            // BeginForm writes the opening form tag, and the immediate Dispose writes the closing
            // tag, so the form holds no fields and the POST carries only what is in its action
            // URL.
            Html.BeginForm("ReturnToRefereingSystem", "Home", new { oid = "Exam" }, FormMethod.Post, new { id = "logout-form", autocomplete = "off" }).Dispose();
#line default
#line hidden
            }
            else
            {
#line 26 "d:\projects\calvanex\main_v5\calvanex.exam\views\Private\Logout.ascx"
            Html.BeginForm("Logout", "Home", new { oid = "Exam" }, FormMethod.Post, new { id = "logout-form", autocomplete = "off" }).Dispose();
#line default
#line hidden
            }
            // The href is javascript:void(0), so a click does not navigate and only onclick runs;
            // logout() takes the first element matched by #logout-form and calls its native
            // submit().
            __output.Write("<script type=\"text/javascript\">\n    function logout() {\n        $('#logout-form')[0].submit();\n    }\n</script>\n\t\n\n<a class=\"status-link\" href=\"javascript:void(0)\" onclick=\"logout();\">\n    <table>\n        <tr>\n            <td><div class=\"icon icon-finish-flag\"></div></td>\n            <td class=\"text\">");
            __output.Write(I18N.Calvanex.Exam.FinishExam);
            __output.Write("</td>\n        </tr>\n    </table>\n</a>");
        }

        /// <summary>
        /// Base initialization runs first, then the render delegate is attached, so this control's
        /// output comes only from __RenderTree.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        private void __BuildControlTree(LogoutUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__RenderTree));
        }

        /// <summary>
        /// Static fields shared by every instance of this control in the AppDomain.
        /// </summary>
        static bool __initialized;
        static object __stringResource;
        static int __autoHandlers;
    }
}
