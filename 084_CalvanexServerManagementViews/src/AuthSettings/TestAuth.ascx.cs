/*
 * Renders a small authentication-test dialog: a tip message, a POST form aimed at the
 * SetAuthMethod action of the AuthSettings controller with a hidden scheme id and login and
 * password fields, and Cancel and test buttons that call browser script. FrameworkInitialize
 * registers __RenderTree as the control's render delegate, so the markup is produced only when the
 * control renders, not while it is built. __RenderTree writes fixed markup, localized texts and
 * HTML helper output in document order, reading the strongly typed AuthSettingsViewModel through
 * the helpers. The static fields are shared by every instance of the control in the process.
 */
namespace Calvanex.ServerManagement.Views.AuthSettings {
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.ServerManagement.ViewModels;
    
    
    public class TestAuthUserControl : CalvanexViewUserControl<AuthSettingsViewModel> {
        
        /// <summary>
        /// Set to true by the first constructor call and never reset, so it records only that one
        /// instance has been created.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Static, so a value assigned through AutoHandlers on one instance is seen by all
        /// instances.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Fixes the app-relative path that identifies this control's markup, whatever path it is
        /// loaded from.
        /// </summary>
        public TestAuthUserControl() {
            this.AppRelativeVirtualPath = "~/Views/AuthSettings/TestAuth.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [Obsolete(@"This property is no longer being used by the framework; use AutoEventWireup instead. Please see the page at https://go.microsoft.com/fwlink/?linkid=254484 for more information.")]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the request's profile is not a DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // Called before the form is begun, so the validation rules of the fields below can be
            // sent with that form.
            Html.EnableClientValidation();
            
#line 1 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
// This write and the next two build one element id, test-system-auth-message, which script can use
// to find the tip box.
__output.Write("<div class=\"tip\" style=\"margin-bottom: 10px;\" id=\"test-");
            
#line default
#line hidden
            
#line 1 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("sys");
            
#line default
#line hidden
            
#line 1 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("tem-auth-message\">");
            
#line default
#line hidden
            
#line 1 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
// The localized tip is written as is, with no HTML encoding.
__output.Write(global::Calvanex.I18N.Calvanex.AuthSettings.TestAuthDialogTip);
            
#line default
#line hidden
            
#line 1 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("</div>\r\n\r\n");
            
#line default
#line hidden
            
#line 3 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
// Disposing the form ends it after the table, so the buttons written later lie outside the form;
// they are plain buttons and do not submit it.
using (Html.BeginForm("SetAuthMethod", "AuthSettings", FormMethod.Post, new { autocomplete = "off" })) {
            
#line default
#line hidden
            
#line 3 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
// The explicit id replaces the one the helper would derive from the property name, giving script a
// fixed id to read the current scheme from.
__output.Write(Html.HiddenFor(m => m.LdapSchemeIdForSystemUsers, new { id = "current-scheme-id" }));
            
#line default
#line hidden
            
#line 3 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("\r\n\r\n\t<table class=\"form-table\">\r\n\t\t<tr class=\"first\">\r\n\t\t\t<th>");
            
#line default
#line hidden
            
#line 5 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write(Html.LabelFor(m => m.TestLogin));
            
#line default
#line hidden
            
#line 5 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("</th>\r\n\t\t\t<td>\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
#line default
#line hidden
            
#line 7 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
// The message sits in its own div above the box, so an error for the login shows above the field
// rather than beside it.
__output.Write(Html.ValidationMessageFor(m => m.TestLogin));
            
#line default
#line hidden
            
#line 7 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("</div>\r\n\t\t\t\t");
            
#line default
#line hidden
            
#line 8 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write(Html.TextBoxFor(m => m.TestLogin, new { style = "width: 412px;" }));
            
#line default
#line hidden
            
#line 8 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("\r\n\t\t\t</td>\r\n\t\t</tr>\t\n\t\t<tr class=\"last\">\r\n\t\t\t<th>");
            
#line default
#line hidden
            
#line 11 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write(Html.LabelFor(m => m.TestPassword));
            
#line default
#line hidden
            
#line 11 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("</th>\r\n\t\t\t<td>\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
#line default
#line hidden
            
#line 13 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write(Html.ValidationMessageFor(m => m.TestPassword));
            
#line default
#line hidden
            
#line 13 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("</div>\r\n\t\t\t\t");
            
#line default
#line hidden
            
#line 14 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
// The type entry replaces the text type TextBoxFor would give, so the typed password is masked
// while the field still binds to TestPassword.
__output.Write(Html.TextBoxFor(m => m.TestPassword, new { type = "password", style = "width: 412px;" }));
            
#line default
#line hidden
            
#line 14 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("\r\n\t\t\t</td>\r\n\t\t</tr>\t\r\n\t</table>\r\n");
            
#line default
#line hidden
            
#line 17 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
}
            
#line default
#line hidden
            
#line 17 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("\t\t\t\r\n\r\n<div style=\"clear: both;\">\r\n\t<input type=\"button\" value=\"");
            
#line default
#line hidden
            
#line 20 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write(global::Calvanex.I18N.Calvanex.AuthSettings.Button_Cancel);
            
#line default
#line hidden
            
#line 20 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write("\" onclick=\"js.close();\" />\r\n\t<input type=\"button\" value=\"");
            
#line default
#line hidden
            
#line 21 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
__output.Write(global::Calvanex.I18N.Calvanex.AuthSettings.SetSystemAuthButton);
            
#line default
#line hidden
            
#line 21 "..\\..\\Views\\AuthSettings\\TestAuth.ascx"
// The test action runs on the topmost window's script, not this dialog's, so that window must
// define doTestSystemAuth.
__output.Write("\" onclick=\"js.Windows.getTopmostWindow().doTestSystemAuth();\" />\r\n</div>");
            
#line default
#line hidden
        }
        
        /// <summary>
        /// Sets the render delegate instead of adding child controls, so rendering this control
        /// means calling __RenderTree with the output writer.
        /// </summary>
        private void __BuildControlTree(TestAuthUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The base initialization runs first; then the static string resource is attached at
        /// offset 0, and then the render delegate is set up.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
