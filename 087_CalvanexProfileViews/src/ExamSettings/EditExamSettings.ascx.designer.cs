#pragma warning disable 1591

using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Profile.ViewModels;

namespace Calvanex.Profile.Views.ExamSettings {
    
    
    /// <summary>
    /// EditExamSettingsUserControl control.
    /// </summary>
    public class EditExamSettingsUserControl : CalvanexViewUserControl<ExamSettingsViewModel> {

        public EditExamSettingsUserControl() {
            AppRelativeVirtualPath = "~/Views/ExamSettings/EditExamSettings.ascx";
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
            using (Html.BeginForm("Save", "ExamSettings", FormMethod.Post, new { autocomplete = "off" })) {
                output.Write(Html.HiddenFor(m => m.ExamSettingsId, new Dictionary<string, object> { { "data-bind", "value: currentEditFormExamSettings().Id" } }));
                output.Write("\n\n\t<table class=\"form-table\">\n\t\t<tr class=\"first last\">\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.ExamSettings.Name));
                output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.ExamSettings.Name));
                output.Write("</div>\n\t\t\t\t");
                output.Write(Html.TextBoxFor(m => m.ExamSettings.Name, new Dictionary<string, object> {
                    { "data-bind", "value: currentEditFormExamSettings().Name" },
                    { "id", "exam-settings-name" }
                }));
                output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n");
            }
        }

        private void BuildControlTree(EditExamSettingsUserControl control) {
            control.SetRenderMethodDelegate(RenderTree);
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
