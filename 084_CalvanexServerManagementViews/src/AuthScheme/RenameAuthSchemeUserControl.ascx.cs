/*
 * Renders the rename dialog's form, which posts to the Rename action of AuthScheme. Its hidden Id
 * and Name text box are bound through data-bind to currentEditFormAuthScheme, an observable the
 * host page's script defines. The control builds no child controls; FrameworkInitialize only
 * installs a render delegate, and the whole form is written when the control renders.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.AuthScheme {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Calvanex;
    using Calvanex.Core.Mvc;
    using Calvanex.ServerManagement;
    using System.Web.Mvc.Html;
    using Calvanex.ServerManagement.ViewModels;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class RenameAuthSchemeUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel> {
        
        /// <summary>
        /// Set by the first constructed instance; no other setup depends on it here.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public RenameAuthSchemeUserControl() {
            this.AppRelativeVirtualPath = "~/Views/AuthScheme/RenameAuthScheme.ascx";
            if ((global::Calvanex.ServerManagement.Views.AuthScheme.RenameAuthSchemeUserControl.@__initialized == false)) {
                global::Calvanex.ServerManagement.Views.AuthScheme.RenameAuthSchemeUserControl.@__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.ServerManagement.Views.AuthScheme.RenameAuthSchemeUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.ServerManagement.Views.AuthScheme.RenameAuthSchemeUserControl.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// HiddenFor and TextBoxFor write the server model's values first. Knockout then overwrites
        /// them from the edit-form scheme, so the posted values are whatever the dialog shows. The
        /// underscore in data_bind is written as a hyphen.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Rename", "AuthScheme", FormMethod.Post, HtmlHelper.AnonymousObjectToHtmlAttributes(new { @id = "auth-scheme-rename-dialog-form", @autocomplete = "off" })))
            {
                __output.Write(this.Html.HiddenFor(m => m.Id, new { data_bind = "value: currentEditFormAuthScheme().Id" }));
                __output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first last\">\n            <th" +
                        ">");
                __output.Write(this.Html.LabelFor(m => m.Name));
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                // Placed above the text box so a validation error for Name appears over the field.
                __output.Write(this.Html.ValidationMessageFor(m => m.Name));
                __output.Write("</div>\n                ");
                __output.Write(this.Html.TextBoxFor(m => m.Name, new { data_bind = "value: currentEditFormAuthScheme().Name" }));
                __output.Write("\n            </td>\n        </tr>\n    </table>\n");
            }
        }
        
        /// <summary>
        /// Builds no children; rendering is handed entirely to __RenderTree.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.ServerManagement.Views.AuthScheme.RenameAuthSchemeUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// The base setup must run first; the render delegate is installed last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.ServerManagement.Views.AuthScheme.RenameAuthSchemeUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
