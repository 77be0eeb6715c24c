/*
 * Renders the edit form for a generated test as HTML written straight to the output, combining
 * server-side MVC helpers with Knockout data-bind attributes that a client-side view model drives.
 * Render first emits a client template used by the distribution table, then opens the Save form
 * and writes hidden identifiers, labelled text inputs with validation slots, a distribution-type
 * dropdown, a material type radio list, selection links and finally the distribution table. Client
 * observables such as MaterialCourseType decide which rows and template branches show. The posted
 * field names come from the MVC helpers and from the template's indexed names.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.CoursesManager.ViewModels;

namespace Calvanex.CoursesManager.Views.GeneratorTests
{
    public class EditUserControl : ViewUserControl<TestTemplateEditViewModel>
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // The template's id must match the templateId of the Percent column written at the end
            // of Render. Each row posts an indexed Key/Value pair for the MVC binder, e.g. a
            // Course row with _index 2 posts TopicsDistribution[2].Key (its EntryName) and
            // TopicsDistribution[2].Value. Any other row posts under MaterialsDistribution with
            // its Id as the key.
            writer.Write("<script id=\"percent-template\" type=\"text/html\">\n    <!-- ko if: $data.MaterialCourseType() === 'Course' -->\n    <input type=\"hidden\" data-bind=\"attr: { \n    name: 'TopicsDistribution[' + $data._index() + '].Key',\n    value: EntryName }\" />\n    <input class=\"percentage\" type=\"text\" data-bind=\"attr: {\n    name: 'TopicsDistribution[' + $data._index() + '].Value' },\n    value: Percent\" />\n    <!-- /ko  -->\n    \n    <!-- ko if: $data.MaterialCourseType() !== 'Course' -->\n    <input type=\"hidden\" data-bind=\"attr: { \n    name: 'MaterialsDistribution[' + $data._index() + '].Key',\n    value: Id }\" />\n    <input class=\"percentage\" type=\"text\" data-bind=\"attr: {\n    name: 'MaterialsDistribution[' + $data._index() + '].Value' },\n    value: Percent\" />\n    <!-- /ko  -->\n</script>\n\n");

            // Disposing the form at the end of the using block writes the closing form tag, so
            // every field below must be written inside this block to be posted to Save.
            using (Html.BeginForm("Save", "GeneratorTests", FormMethod.Post, new { id = "generator-tests-form", autocomplete = "off" }))
            {
                // Id is written with a literal initial value of "0" rather than through the model,
                // and its Knockout value binding keeps it in step with the client view model.
                writer.Write(Html.Hidden("Id", "0", new Dictionary<string, object> { { "data-bind", "value: Id" } }));
                writer.Write("\n");
                // MaterialId, ProfileId and TagId travel only as hidden fields; their values reach
                // the server through the Knockout bindings rather than through visible inputs.
                writer.Write(Html.HiddenFor(m => m.MaterialId, new { data_bind = "value: MaterialId" }));
                writer.Write("\n");
                writer.Write(Html.HiddenFor(m => m.ProfileId, new { data_bind = "value: ProfileId" }));
                writer.Write("\n");
                writer.Write(Html.HiddenFor(m => m.TagId, new { data_bind = "value: TagId" }));
                writer.Write("\n\n    <table class=\"form-table\">\n    <tr class=\"first\">\n        <th>");

                writer.Write(Html.LabelFor(m => m.Name));
                writer.Write("</th>\n        <td>\n            <div class=\"validation-message\">\n                ");
                writer.Write(Html.ValidationMessageFor(m => m.Name));
                writer.Write("\n            </div>\n            ");
                writer.Write(Html.TextBoxFor(m => m.Name, new Dictionary<string, object> { { "data-bind", "value: Name" } }));
                writer.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

                writer.Write(Html.LabelFor(m => m.CategoryName));
                writer.Write("</th>\n        <td>\n            <div class=\"validation-message\">\n                ");
                writer.Write(Html.ValidationMessageFor(m => m.CategoryName));
                writer.Write("\n            </div>\n            ");
                // Unlike the other text boxes, this one gets a fixed id, category-name, which
                // client script can look it up by.
                writer.Write(Html.TextBoxFor(m => m.CategoryName, new { id = "category-name", data_bind = "value: CategoryName" }));
                writer.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

                writer.Write(Html.LabelFor(m => m.TicketsAmount));
                writer.Write("</th>\n        <td>\n            <div class=\"validation-message\">\n                ");
                writer.Write(Html.ValidationMessageFor(m => m.TicketsAmount));
                writer.Write("\n            </div>\n            ");
                writer.Write(Html.TextBoxFor(m => m.TicketsAmount, new Dictionary<string, object> { { "data-bind", "value: TicketsAmount" } }));
                writer.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

                writer.Write(Html.LabelFor(m => m.QuestionsInTicket));
                writer.Write("</th>\n        <td>\n            <div class=\"validation-message\">\n                ");
                writer.Write(Html.ValidationMessageFor(m => m.QuestionsInTicket));
                writer.Write("\n            </div>\n            ");
                // The posted name comes from QuestionsInTicket, but the client observable is
                // TicketSize, so renaming either side means editing this binding string.
                writer.Write(Html.TextBoxFor(m => m.QuestionsInTicket, new Dictionary<string, object> { { "data-bind", "value: TicketSize" } }));
                writer.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

                writer.Write(Html.LabelFor(m => m.AllowedMistakesCount));
                writer.Write("</th>\n        <td>\n            <div class=\"validation-message\">\n                ");
                writer.Write(Html.ValidationMessageFor(m => m.AllowedMistakesCount));
                writer.Write("\n            </div>\n            ");
                // Same pattern: the server property is AllowedMistakesCount while the client
                // observable is MaxErrors.
                writer.Write(Html.TextBoxFor(m => m.AllowedMistakesCount, new Dictionary<string, object> { { "data-bind", "value: MaxErrors" } }));
                // This row, the material-type row and the distribution table all share the
                // condition that hides them while MaterialCourseType is 'Tag'.
                writer.Write("\n        </td>\n    </tr>\n    <tr data-bind=\"visible: $data.MaterialCourseType() !== 'Tag'\">\n        <th>");

                writer.Write(Html.LabelFor(m => m.TopicDistributionType));
                writer.Write("</th>\n        <td>\n            <div class=\"validation-message\">\n                ");
                writer.Write(Html.ValidationMessageFor(m => m.TopicDistributionType));
                writer.Write("\n            </div>\n            ");
                // Besides the Knockout value binding, the dropdown calls
                // topicDistributionTypeChange with itself on every change, and the fixed id lets
                // script find it.
                writer.Write(Html.DropDownListFor(m => m.TopicDistributionType, new Dictionary<string, object>
                {
                    { "data-bind", "value: TopicDistributionType" },
                    { "id", "topic-distribution-type" },
                    { "onChange", "topicDistributionTypeChange(this);" }
                }));
                writer.Write("\n        </td>\n    </tr>\n    <tr>\n        <th style=\"vertical-align: middle;\">");

                writer.Write(Html.LabelFor(m => m.MaterialCourseType));
                writer.Write("</th>\n        <td>\n            ");
                // The checked binding ties the chosen radio value to MaterialCourseType, the
                // observable that the template branches and the visible bindings test against
                // 'Course' and 'Tag'.
                writer.Write(Html.RadioButtonListFor(m => m.MaterialCourseType, new Dictionary<string, object>
                {
                    { "data-bind", "checked: MaterialCourseType" },
                    { "style", "width: auto" }
                }));
                writer.Write("\n        </td>\n    </tr>\n    <tr id=\"name-row\">\n        <th style=\"vertical-align: middle;\" id=\"name-row-firstcell\"></th>\n        <td>\n            ");

                // The course selection links are written only when the model allows viewing
                // courses; when it doesn't, the profile and tag links below are still written.
                if (Model.AllowViewCourses)
                {
                    writer.Write("<a id=\"select-courses\" href=\"#\" class=\"action icon icon-pencil-active select-type\">\n                    <span class=\"select-type-text\">");
                    writer.Write(Calvanex.I18N.Calvanex.Courses.SelectCourses);
                    // The single-course link and the course counter start with display:none, so
                    // only the plural Select Courses link is visible at first.
                    writer.Write("</span>\n                </a>\n                <a style=\"display:none\" id=\"select-course\" href=\"#\" class=\"action icon icon-pencil-active select-type\">\n                    <span class=\"select-type-text\">");
                    writer.Write(Calvanex.I18N.Calvanex.Courses.SelectCourse);
                    writer.Write("</span>\n                </a>\n                <span id=\"courses-count\" style=\"display: none; margin-left:96px\"> </span>\n            ");
                }

                // The profile and tag links start hidden. The name-row span and the error span
                // after them are empty placeholders; the error text comes from the ErrorMessage
                // binding.
                writer.Write("<a style=\"display:none\" id=\"select-profile\" href=\"#\" class=\"action icon icon-pencil-active select-type\">\n                <span class=\"select-type-text\">");
                writer.Write(Calvanex.I18N.Calvanex.Courses.SelectProfile);
                writer.Write("</span>\n            </a>\n            <a style=\"display:none\" id=\"select-tag\" href=\"#\" class=\"action icon icon-pencil-active select-type\">\n                <span class=\"select-type-text\">");
                writer.Write(Calvanex.I18N.Calvanex.Courses.SelectTag);
                // The percentage error message is written once, after the table, in a span with a
                // fixed id rather than through an MVC validation helper.
                writer.Write("</span>\n            </a>\n\n            <span id=\"name-row-span\" style=\"font-weight: bold\"></span>\n            <span class=\"dialog-error-message\" data-bind=\"text: ErrorMessage\" style=\"display: none; font-weight: bold\"></span>\n        </td>\n    </tr>\n    <tr data-bind=\"visible: $data.MaterialCourseType() !== 'Tag'\" id=\"material-type\">\n        <th style=\"vertical-align: middle;\" id=\"material-type-firstcell\"></th>\n        <td> </td>\n    </tr>\n</table>\n\n<div class=\"validation-message\">\n    <span id=\"percentage-validation\" class=\"input-legend field-validation-error\">\n        ");
                writer.Write(Calvanex.I18N.Calvanex.Courses.InvalidPercentage);
                // The data-bind value is an object literal of Knockout bindings. It sets the table
                // with paging and sorting turned off, the DoT body template engine and three
                // columns whose widths add up to 100%.
                writer.Write("\n    </span>\n</div>\n<div style=\"margin-top: 6px;\" id=\"materials-distribution\" data-bind=\"\r\n    visible: $data.MaterialCourseType() !== 'Tag',\r\n    table: { paging: false, sorting: false, bodyTemplateEngine: 'DoT'},\r\n    tableColumns: \r\n    [\r\n        { name: 'EntryName', caption: '");
                // Each caption sits inside a single-quoted JavaScript string within a
                // double-quoted HTML attribute. It is JavaScript-escaped first and
                // attribute-encoded second, so the browser's attribute decoding returns the
                // JavaScript-escaped text that the binding parser then reads. A quote in a
                // translated caption therefore cannot end the string or the attribute.
                writer.Write(HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Courses.CourseName)));
                writer.Write("', width: '60%' },\r\n        { name: 'Percent', caption: '");
                writer.Write(HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Courses.QuestionsPercentage)));
                writer.Write("', templateId: 'percent-template', width: '25%' },\r\n        { name: 'QuestionsCount', caption: '");
                writer.Write(HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Courses.QuestionsCount)));
                // Distribution supplies the rows; its items need the EntryName, Percent,
                // QuestionsCount, MaterialCourseType, Id and _index members that the columns and
                // the percent template read.
                writer.Write("', width: '15%' }\r\n    ],    \r\n    tableData: Distribution\">\n</div>\n");
            }
        }
    }
}
