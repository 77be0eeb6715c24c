/*
 * Renders a dialog form that posts to the Profession controller's AddSubdivisions action, showing
 * a validation message for the profession's subdivisions and a text box bound to SubdivisionsList.
 * A script written after the form then turns that box into a multiselect that fetches entries from
 * LookupSubdivision and uses the model's list separator.
 */
using Calvanex.Core.Mvc;
using Calvanex.Professions.ViewModels;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Calvanex.Professions.Views.Profession
{
    public class AddSubdivisionsUserControl : 
        CalvanexViewUserControl<ProfessionEditViewModel>
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // Called before BeginForm so that the form it opens can carry client-side validation.
            Html.EnableClientValidation();

            // Disposing the form helper closes the form, so the dialog markup must be written
            // inside this block.
            using (Html.BeginForm("AddSubdivisions", "Profession"))
            {
                writer.Write("<div id=\"div_add_subdivisions_dialog\">\n    <table class=\"form-table\">\n        <tr class=\"first last\">\n            <th>Подразделения</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                writer.Write(Html.ValidationMessageFor(m => m.Profession.Subdivisions));
                writer.Write("</div>\n                ");
                // The script below finds this box by the id subdivisions-id, so the two must
                // change together.
                writer.Write(Html.TextBoxFor(m => m.SubdivisionsList, new Dictionary<string, object>
                {
                    { "id", "subdivisions-id" },
                    { "data-bind", "value: SubdivisionsList" }
                }));
                writer.Write("\n            </td>\n        </tr>\n        <tr class=\"last\"></tr>\n    </table>\n</div>    \n");
            }

            // Runs on document ready, once the text box it targets exists.
            writer.Write("<script>\n\t$(function () {\n\t\t$(\"#subdivisions-id\").multiselect({\n\t\t    url: '");
            writer.Write(Url.Action("LookupSubdivision", "Profession"));
            writer.Write("',\n\t\t    separator: '");
            // Written unescaped into a single-quoted script string.
            writer.Write(Model.ListSeparator);
            writer.Write("',\n\t\t    createOnEnter: false\n\t\t});\n    });\n</script>");
        }
    }
}
