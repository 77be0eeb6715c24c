/*
 * Writes the HTML for a number field without an outer container. The output is a title div with
 * the label, a text box with extra client-side attributes, and a div for the field's validation
 * message. FrameworkInitialize runs the base setup and then attaches __RenderTree as the render
 * delegate. Rendering therefore writes the literal markup and helper results straight to the
 * writer in order.
 */
using System.Web.Mvc.Html;

namespace Calvanex.Auth.Views.AuthUser
{
    public class NumberUserControl: System.Web.Mvc.ViewUserControl<Calvanex.Auth.ViewModels.NumberViewModel> {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public NumberUserControl()
        {
            AppRelativeVirtualPath = "~/Views/AuthUser/Number.ascx";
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

        private void __BuildControlTree(NumberUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
#line 1 "..\..\Views\AuthUser\Number.ascx"
__output.Write("<div class=\"calvanex-auth-by-create-user-field-title\">");
#line 2 "..\..\Views\AuthUser\Number.ascx"
__output.Write(Html.LabelFor(m => m.Number));
#line default
#line hidden
       __output.Write("</div>\n");
#line 3 "..\..\Views\AuthUser\Number.ascx"
// The MVC helper turns the underscore in data_bind into a hyphen, giving a data-bind attribute
// whose content binds the input's value to Number and sets its id to 'number'; autofocus asks the
// browser to focus this input when the page loads.
__output.Write(Html.TextBoxFor(m => m.Number, new {data_bind= "value: Number, attr: { id: 'number' }" , @class= "calvanex-auth-by-create-user-input" , autofocus = "autofocus"}));
#line default
#line hidden
       __output.Write("\n<div class=\"calvanex-validation-error-new-form\">");
#line 4 "..\..\Views\AuthUser\Number.ascx"
__output.Write(Html.ValidationMessageFor(m => m.Number));
#line default
#line hidden
       __output.Write("</div>\n   ");
#line 5 "..\..\Views\AuthUser\Number.ascx"
                       
        }
    }
}
