/*
 * Renders the company edit form as HTML by hand: a POST form to the Edit action of the Company
 * controller, holding a hidden Id and a table of labelled rows, each with a validation message
 * slot above its input. Every input carries a data-bind attribute naming a client-side property,
 * so a page script can fill and read the fields. The name attributes produced by the helpers keep
 * the posted values bound to CompanyEditViewModel. Rows are written in a fixed order, and the
 * first and last rows get the "first" and "last" classes for styling.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Companies.ViewModels;
using Calvanex.I18N.Domain;

namespace Calvanex.Companies.Views.Company
{
    public class EditUserControl : CalvanexViewUserControl<CompanyEditViewModel>
    {
        /// <summary>
        /// Passes through to the current request's application object.
        /// </summary>
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        /// <summary>
        /// Casts the request profile to DefaultProfile, so a profile of any other type throws
        /// InvalidCastException here.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

        protected override void Render(HtmlTextWriter writer)
        {
            // Turned on before the form is opened so that the form and the ValidationMessageFor
            // slots are written with client validation enabled.
            Html.EnableClientValidation();

            // Disposing the using block writes the closing form tag, so every row must be written
            // inside it. Setting autocomplete to off keeps the browser from prefilling the fields.
            using (Html.BeginForm("Edit", "Company", FormMethod.Post, new { autocomplete = "off" }))
            {
                // The Id travels as a hidden field so that the post identifies which company is
                // being edited.
                writer.Write(Html.HiddenFor(m => m.Company.Id,
                    new Dictionary<string, object> { { "data-bind", "value: Id" } }));

                writer.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                writer.Write(Html.LabelFor(m => m.Company.Name));
                writer.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                writer.Write(Html.ValidationMessageFor(m => m.Company.Name));
                writer.Write("</div>\n\t\t\t\t");
                // The inline width lets the box fill its table cell, and the data-bind name
                // matches the model property it mirrors, Name in this case.
                writer.Write(Html.TextBoxFor(m => m.Company.Name,
                    new Dictionary<string, object> { { "style", "width: 100%;" }, { "data-bind", "value: Name" } }));

                writer.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                writer.Write(Html.LabelFor(m => m.Company.INN));
                writer.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                writer.Write(Html.ValidationMessageFor(m => m.Company.INN));
                writer.Write("</div>\n\t\t\t\t");
                writer.Write(Html.TextBoxFor(m => m.Company.INN,
                    new Dictionary<string, object> { { "style", "width: 100%;" }, { "data-bind", "value: INN" } }));

                writer.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n            <th>");
                writer.Write(Html.LabelFor(m => m.Company.Address));
                writer.Write("</th>\n            <td>\t\t\t\t\n                <div class=\"calvanex-validation-error\">");
                writer.Write(Html.ValidationMessageFor(m => m.Company.Address));
                writer.Write("</div>\n                ");
                writer.Write(Html.TextBoxFor(m => m.Company.Address,
                    new Dictionary<string, object> { { "style", "width: 100%;" }, { "data-bind", "value: Address" } }));

                writer.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                writer.Write(Html.LabelFor(m => m.Company.RosMinTrudApiKey));
                writer.Write("<a href=\"#\" title=\"");
                // The tooltip text comes from the localized resource class and becomes the title
                // of the "(?)" link beside the label.
                writer.Write(global::Calvanex.I18N.Domain.Company.RosMinTrudApiKeyTooltip);
                writer.Write("\">(?)</a></th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                writer.Write(Html.ValidationMessageFor(m => m.Company.RosMinTrudApiKey));
                writer.Write("</div>\n                ");
                writer.Write(Html.TextBoxFor(m => m.Company.RosMinTrudApiKey,
                    new Dictionary<string, object> { { "style", "width: 100%;" }, { "data-bind", "value: RosMinTrudApiKey" } }));

                writer.Write("\n            </td>\n        </tr>\n\t\t<tr>\n\t\t\t<th>");
                // ProfilesList sits on the view model itself rather than on Company, so its posted
                // name is ProfilesList and not Company.ProfilesList.
                writer.Write(Html.LabelFor(m => m.ProfilesList));
                writer.Write("<a class=\"profile-tooltip\" href=\"#\" title=\"");
                writer.Write(global::Calvanex.I18N.Domain.Profile.Tooltip);
                writer.Write("\">(?)</a></th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                writer.Write(Html.ValidationMessageFor(m => m.ProfilesList));
                writer.Write("</div>\t\n\t\t\t\t\t");
                // The fixed id "profiles" replaces the generated one, giving scripts and styles a
                // stable hook. Unlike the other boxes, this one has no inline width.
                writer.Write(Html.TextBoxFor(m => m.ProfilesList,
                    new Dictionary<string, object> { { "id", "profiles" }, { "data-bind", "value: ProfilesList" } }));

                writer.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr class=\"last\">\n\t\t\t<th>");
                writer.Write(Html.LabelFor(m => m.Company.Description));
                writer.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                writer.Write(Html.ValidationMessageFor(m => m.Company.Description));
                // The textarea is written as literal markup. Its name, Company.Description,
                // matches the binding path the helpers would produce. It starts empty, so its
                // content comes only through the data-bind on the client.
                writer.Write("</div>\n\t\t\t\t<textarea style=\"width: 100%;\" name=\"Company.Description\" data-bind=\"value: Description\"></textarea>\n\t\t\t</td>\n\t\t</tr>\n    </table>\n");
            }
        }
    }
}
