/*
 * Renders the PIN entry panel: a title, a form with a single Pin text box, and two number
 * keyboards, of which CSS shows one depending on screen width. The form posts to
 * RequestCookie/Index, and the keyboards come after it, outside the form. The Pin box carries the
 * validation attributes and the id that the RequestCookie page's script relies on.
 */
namespace Calvanex.Views.RequestCookie
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using Calvanex.Core.Mvc;
    
    
    public class PinInputUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ViewModels.RequestCookieViewModel> {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public PinInputUserControl() {
            this.AppRelativeVirtualPath = "~/Views/RequestCookie/PinInput.ascx";
            if ((PinInputUserControl.@__initialized == false)) {
                PinInputUserControl.@__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return PinInputUserControl.@__autoHandlers;
            }
            set {
                PinInputUserControl.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            // At 991px and narrower, the media query shows the mobile keyboard and hides the
            // desktop one. Wider screens get the reverse, because #mobile-number-keyboard defaults
            // to display:none.
            @__output.Write("<style>\n    #mobile-number-keyboard {\n        display:none;\n    }\n\n    @media only screen and (max-width: 991px) {\n        #mobile-number-keyboard {\n            display: block;\n        }\n\n        #desktop-number-keyboard {\n            display: none;\n        }\n    }\n</style>\n\n<div id=\"panel\">\n    <h1 class=\"dialog-title\">Введите ПИН-код</h1>\n    ");
            // The using block writes the closing form tag when it is disposed, so only the
            // validation summary and the text box end up inside the form with id pin-form.
            using (Html.BeginForm("Index", "RequestCookie", FormMethod.Post, new {id="pin-form"})) {
                @__output.Write(ValidationExtensions.ValidationSummary(Html));
                @__output.Write("\n        ");
                // MVC turns the underscores in data_val and data_val_required into hyphens, giving
                // data-val attributes that make unobtrusive validation treat Pin as required;
                // form.valid() in dialogSubmit checks exactly this. The box gets id and name Pin,
                // which the page script reads as #Pin and form.elements["Pin"]. A null value lets
                // the helper fill the box from model state or view data.
                @__output.Write(InputExtensions.TextBox(Html, "Pin", null, new {@class="form-control valid number",data_val="true",data_val_required="true",autocomplete="off"}));
                @__output.Write("\n    ");
            }
            @__output.Write("<div id=\"desktop-number-keyboard\">\n        ");
            Html.RenderPartial("NumberKeyboardPanel");
            @__output.Write("</div>\n    <div id=\"mobile-number-keyboard\">\n        ");
            Html.RenderPartial("NumberKeyboardPanelMobileVersion");
            @__output.Write("</div>\n</div>");
        }
        
        private void @__BuildControlTree(global::Calvanex.Views.RequestCookie.PinInputUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(PinInputUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
