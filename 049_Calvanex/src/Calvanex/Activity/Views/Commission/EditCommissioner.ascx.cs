/*
 * Renders the edit form for one commissioner of a commission, writing literal markup and MVC
 * helper output straight to the writer in page order. The form posts to the EditCommissioner
 * action of the Commission controller with browser autocomplete off. Each input has a data-bind
 * attribute tying it to a client-side property, and each row places its validation message above
 * its input.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;

namespace Calvanex.Activity.Views.Commission
{
    public class EditCommissionerUserControl : CalvanexViewUserControl<ViewModels.CommissionerViewModel>
    {
        public EditCommissionerUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Commission/EditCommissioner.ascx";
        }

        protected override void Render(HtmlTextWriter output)
        {
            // Disposing the form at the end of the using block writes the closing form tag, so
            // fields must be written inside this block to be posted.
            using (Html.BeginForm("EditCommissioner", "Commission", FormMethod.Post, new { autocomplete = "off" }))
            {
                // The server always renders 0 here, and the value binding to Id supplies the real
                // id on the client. Underscores in anonymous attribute names become hyphens, so
                // data_bind is emitted as data-bind.
                output.Write(Html.Hidden("id", 0, new { data_bind = "value: Id" }));
                output.Write("\n\n    ");
                output.Write(Html.HiddenFor(m => m.CommissionId, new { data_bind = "value: CommissionId" }));
                output.Write("\n\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.Commissioner.FullName));
                output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.Commissioner.FullName));
                output.Write("</div>\n\t\t\t\t");
                // The dictionary uses the hyphenated key directly and yields the same data-bind
                // attribute as the anonymous objects on the other fields.
                output.Write(Html.TextBoxFor(m => m.Commissioner.FullName, new Dictionary<string, object> { { "data-bind", "value: FullName" } }));
                output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.Commissioner.Position));
                output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.Commissioner.Position));
                output.Write("</div>\n\t\t\t\t");
                output.Write(Html.TextBoxFor(m => m.Commissioner.Position, new { data_bind = "value: Position" }));
                output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n            <th>");
                // This heading is localized resource text, not a LabelFor label, so it has no for
                // attribute pointing at the checkbox.
                output.Write(global::Calvanex.I18N.Calvanex.Commission.Chairman);
                output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.Commissioner.IsChairman));
                output.Write("</div>\n                ");
                // The fixed id is-chairman replaces the generated one. CheckBoxFor also emits a
                // hidden false input, so an unchecked box still posts a value.
                output.Write(Html.CheckBoxFor(m => m.Commissioner.IsChairman, new { id = "is-chairman", data_bind = "checked: IsChairman" }));
                output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\">\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.Commissioner.Role));
                output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.Commissioner.Role));
                output.Write("</div>\n\t\t\t\t");
                output.Write(Html.TextBoxFor(m => m.Commissioner.Role, new { id = "commissioner-role", data_bind = "value: Role" }));
                output.Write("\n\t\t\t</td>\n\t\t</tr>\t\t\n\t</table>\n");
            }
            // Written after the using block, so this text falls outside the closing form tag.
            output.Write("\n\n\n\t");
        }
    }
}
