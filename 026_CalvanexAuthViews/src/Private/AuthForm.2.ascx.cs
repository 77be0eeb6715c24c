/*
 * Renders a login block: a two-row table holding a label, validation message and text box for
 * Login and for Password, followed by a submit button labelled with Auth.Continue. The markup
 * contains no form element, so the button submits whichever form encloses the control. A trailing
 * script applies the olimpbutton plugin to every button on the page once the document is ready.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Calvanex.Auth.ViewModels;
using Calvanex.Core.Mvc;

namespace Calvanex.Auth.Views.Private
{
    /// <summary>
    /// Bound to IAuthViewModel, which must expose Login and Password for the label, validation and
    /// input expressions below.
    /// </summary>
    public class AuthFormUserControl : CalvanexViewUserControl<IAuthViewModel>
    {
        private static bool __initialized = false;

        private static object __stringResource = null;

        private static int __autoHandlers;

        #pragma warning disable 1591

        /// <summary>
        /// The backing field is static, so the value is shared by every instance of this control.
        /// </summary>
        [global::System.Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return AuthFormUserControl.__autoHandlers;
            }
            set
            {
                AuthFormUserControl.__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        public AuthFormUserControl()
        {
            this.AppRelativeVirtualPath = @"~/Views/Private/AuthForm.ascx";
            if ((global::Calvanex.Auth.Views.Private.AuthFormUserControl.__initialized == false))
            {
                global::Calvanex.Auth.Views.Private.AuthFormUserControl.__initialized = true;
            }
        }

        /// <summary>
        /// Writes the whole block in one pass. Each field's validation message sits above its input
        /// inside a calvanex-validation-error div, and the rows carry first and last classes for
        /// styling.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("<div class=\"block\">\r\n\t<table class=\"form-table\">\r\n\t\t<tr class=\"first\">\r\n\t\t\t<th>");
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Login));
            __output.Write("</th>\r\n\t\t\t<td>\t\t\t\t\t\t\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.Login));
            __output.Write("</div>\t\t\r\n\t\t\t\t");
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.Login));
            __output.Write("\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t\t<tr>\r\n\t\t\t<th>");
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.Password));
            __output.Write("</th>\r\n\t\t\t<td>\t\t\t\t\t\t\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.Password));
            __output.Write("</div>\r\n\t\t\t\t");
            // The anonymous object sets type to password, so the browser masks this box while it
            // still binds to Password like the login box.
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.Password, new
            {
                type = "password"
            }));
            __output.Write("\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t\t<tr class=\"last\" >\r\n\t\t\t<td colspan=\"2\">\r\n\t\t\t\t<button type=\"submit\">");
            __output.Write(Calvanex.Auth.I18N.Auth.Continue);
            // The selector matches every button element on the page, not just the one written
            // here.
            __output.Write("</button>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t</table>\t\t\t\r\n</div>\t\r\n\r\n<script>\r\n$(function() { $(\'button\').olimpbutton() })\t\r\n</script>");
        }

        private void __BuildControlTree(global::Calvanex.Auth.Views.Private.AuthFormUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }

        /// <summary>
        /// Runs the base setup before attaching the render delegate, then points the string
        /// resources at the static field.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(AuthFormUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        #pragma warning restore 1591
    }
}
