#pragma warning disable 1591

using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Profile.ViewModels;

namespace Calvanex.Profile.Views.AdditionalEvent {
    
    
    /// <summary>
    /// EditUserControl control.
    /// </summary>
    public class EditUserControl : CalvanexViewUserControl<AdditionalEventEditViewModel> {

        public EditUserControl() {
            AppRelativeVirtualPath = "~/Views/AdditionalEvent/Edit.ascx";
        }

        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Profile property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void RenderTree(HtmlTextWriter output, Control parameterContainer) {
            Html.EnableClientValidation();
            using (Html.BeginForm("Edit", "AdditionalEvent", FormMethod.Post, new { autocomplete = "off" })) {
                output.Write(Html.HiddenFor(m => m.AdditionalEvent.Id, new Dictionary<string, object> { { "data-bind", "value: Id" } }));
                output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first last\">\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.AdditionalEvent.Name));
                output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.AdditionalEvent.Name));
                output.Write("</div>\n\t\t\t\t");
                output.Write(Html.TextBoxFor(m => m.AdditionalEvent.Name, new Dictionary<string, object> { { "data-bind", "value: Name" } }));
                output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n");
            }
            output.Write("\t\t\t\n\n\n\t");
        }

        private void BuildControlTree(EditUserControl control) {
            control.SetRenderMethodDelegate(RenderTree);
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
