/*
 * Renders the rename dialog's form, which posts the settings Id and a new Name to the Rename
 * action. Both inputs are bound to currentEditFormSmtpSettings, so their values come from the
 * object that the page script's renameSmtpSettings sets before opening the dialog, not from the
 * server model.
 */
namespace Calvanex.ServerManagement.Views.SmtpSettings {
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;

    /// <summary>
    /// Форма переименования настроек SMTP-сервера.
    /// </summary>
    public class RenameSmtpSettingsUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel> {
        public RenameSmtpSettingsUserControl() {
            AppRelativeVirtualPath = "~/Views/SmtpSettings/RenameSmtpSettings.ascx";
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderForm);
        }

        private void RenderForm(HtmlTextWriter output, Control container) {
            using (Html.BeginForm("Rename", "SmtpSettings", FormMethod.Post, new { id = "smtp-settings-rename-dialog-form", autocomplete = "off" })) {
                // The explicit ids id-rename and name-rename replace the default Id and Name
                // element ids, keeping them distinct from other inputs on the same page.
                output.Write(Html.HiddenFor(m => m.Id, new { data_bind = "value: currentEditFormSmtpSettings().Id", id = "id-rename" }));
                output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first last\">\n            <th>");
                output.Write(Html.LabelFor(m => m.Name));
                output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.Name));
                output.Write("</div>\n                ");
                output.Write(Html.TextBoxFor(m => m.Name, new { data_bind = "value: currentEditFormSmtpSettings().Name", id = "name-rename" }));
                output.Write("\n            </td>\n        </tr>\n    </table>\n");
            }
        }
    }
}
