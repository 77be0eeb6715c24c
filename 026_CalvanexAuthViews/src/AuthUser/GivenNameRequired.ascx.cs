/*
 * Writes the HTML for a given-name field whose model type is GivenNameRequiredViewModel. The
 * output is a container div with a title div holding the label, the text box wrapped in its own
 * plain div, and a div for the field's validation message. Construction stores the virtual path.
 * FrameworkInitialize runs the base setup, then installs __RenderTree as the render delegate,
 * which writes literal markup and the three helper results to the writer in document order.
 */
using System.Web.Mvc.Html;

namespace Calvanex.Auth.Views.AuthUser
{
    public class GivenNameRequiredUserControl: System.Web.Mvc.ViewUserControl<Calvanex.Auth.ViewModels.GivenNameRequiredViewModel> {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public GivenNameRequiredUserControl()
        {
            AppRelativeVirtualPath = "~/Views/AuthUser/GivenNameRequired.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        [System.Obsolete]
        protected override int AutoHandlers
        {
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
            // The base call comes first so the framework's own setup is finished before the render
            // delegate is attached below.
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        private void __BuildControlTree(GivenNameRequiredUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
#line 1 "..\..\Views\AuthUser\GivenNameRequired.ascx"
__output.Write("<div class=\"calvanex-auth-by-create-user-field-container\">\n    <div class=\"calvanex-auth-by-create-user-field-title\">");
#line 3 "..\..\Views\AuthUser\GivenNameRequired.ascx"
__output.Write(Html.LabelFor(m => m.GivenName));
#line default
#line hidden
       __output.Write("</div>\n    <div>    \n        ");
#line 5 "..\..\Views\AuthUser\GivenNameRequired.ascx"
// The anonymous object becomes HTML attributes; class is written with the at sign because it is a
// C# keyword.
__output.Write(Html.TextBoxFor(m => m.GivenName, new { @class = "calvanex-auth-by-create-user-input" }));
#line default
#line hidden
       __output.Write("\n    </div>\n    <div class=\"calvanex-validation-error-new-form\">");
#line 7 "..\..\Views\AuthUser\GivenNameRequired.ascx"
// What the helper emits depends on model state for GivenName; the surrounding div is written
// either way.
__output.Write(Html.ValidationMessageFor(m => m.GivenName));
#line default
#line hidden
       __output.Write("</div>\n</div>");
#line 8 "..\..\Views\AuthUser\GivenNameRequired.ascx"
                                  

#line default
#line hidden
        }
    }
}
