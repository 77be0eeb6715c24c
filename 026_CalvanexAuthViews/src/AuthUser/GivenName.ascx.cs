/*
 * Writes the HTML for one given-name form field. The output is an outer container div holding a
 * title div with the field's label, a text box carrying the shared input class, and a div for that
 * field's validation message. The constructor records the control's virtual path.
 * FrameworkInitialize attaches __RenderTree as the render delegate. Rendering then writes static
 * markup and helper output to the supplied writer in a fixed order. The three static fields are
 * shared by every instance of this class.
 */
using System.Web.Mvc.Html;

namespace Calvanex.Auth.Views.AuthUser
{
    public class GivenNameUserControl: System.Web.Mvc.ViewUserControl<Calvanex.Auth.ViewModels.GivenNameViewModel> {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public GivenNameUserControl()
        {
            AppRelativeVirtualPath = "~/Views/AuthUser/GivenName.ascx";
            // The flag is static, so only the first instance ever constructed flips it; later
            // instances skip the block entirely.
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        [System.Obsolete]
        protected override int AutoHandlers
        {
            // Backed by a static field, so a value set through one instance is seen by all
            // instances of this control.
            get { return __autoHandlers; }
            set { __autoHandlers = value; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        private void __BuildControlTree(GivenNameUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
#line 1 "..\..\Views\AuthUser\GivenName.ascx"
__output.Write("<div class=\"calvanex-auth-by-create-user-field-container\">\n    <div class=\"calvanex-auth-by-create-user-field-title\">");
#line 3 "..\..\Views\AuthUser\GivenName.ascx"
__output.Write(Html.LabelFor(m => m.GivenName));
#line default
#line hidden
       __output.Write("</div>\n    ");
#line 4 "..\..\Views\AuthUser\GivenName.ascx"
__output.Write(Html.TextBoxFor(m => m.GivenName, new { @class = "calvanex-auth-by-create-user-input" }));
#line default
#line hidden
       __output.Write("\n    <div class=\"calvanex-validation-error-new-form\">");
#line 5 "..\..\Views\AuthUser\GivenName.ascx"
__output.Write(Html.ValidationMessageFor(m => m.GivenName));
#line default
#line hidden
       __output.Write("</div>\n</div>");
#line 6 "..\..\Views\AuthUser\GivenName.ascx"
                                  

#line default
#line hidden
        }
    }
}
