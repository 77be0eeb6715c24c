/*
 * Writes the HTML for a number field typed on NumberRequiredViewModel, with no outer container.
 * The output is a title div with the label, the text box inside its own plain div, and a div for
 * the field's validation message. The render delegate installed during FrameworkInitialize writes
 * these pieces to the writer in the order they appear.
 */
using System.Web.Mvc.Html;

namespace Calvanex.Auth.Views.AuthUser
{
    public class NumberRequiredUserControl: System.Web.Mvc.ViewUserControl<Calvanex.Auth.ViewModels.NumberRequiredViewModel> {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public NumberRequiredUserControl()
        {
            // Tells the framework which view file this control represents; it is set on every
            // construction, unlike the static flag below.
            AppRelativeVirtualPath = "~/Views/AuthUser/NumberRequired.ascx";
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
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        private void __BuildControlTree(NumberRequiredUserControl __ctrl) {
            // With a render delegate set, the control renders through __RenderTree instead of
            // walking a collection of child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
#line 1 "..\..\Views\AuthUser\NumberRequired.ascx"
__output.Write("<div class=\"calvanex-auth-by-create-user-field-title\">");
#line 2 "..\..\Views\AuthUser\NumberRequired.ascx"
__output.Write(Html.LabelFor(m => m.Number));
#line default
#line hidden
       __output.Write("</div>\n<div>\n    ");
#line 4 "..\..\Views\AuthUser\NumberRequired.ascx"
// Same attributes as the unwrapped number field: data_bind becomes a data-bind attribute, and
// autofocus puts focus on this input when the page loads.
__output.Write(Html.TextBoxFor(m => m.Number,new {data_bind= "value: Number, attr: { id: 'number' }" , @class= "calvanex-auth-by-create-user-input" , autofocus = "autofocus"} ));
#line default
#line hidden
       __output.Write("\n</div>\n<div class=\"calvanex-validation-error-new-form\">");
#line 6 "..\..\Views\AuthUser\NumberRequired.ascx"
__output.Write(Html.ValidationMessageFor(m => m.Number));
#line default
#line hidden
       __output.Write("</div>\n");
#line 7 "..\..\Views\AuthUser\NumberRequired.ascx"
                       

#line default
#line hidden
        }
    }
}
