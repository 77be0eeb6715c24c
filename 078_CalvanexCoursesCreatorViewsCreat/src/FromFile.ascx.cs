/*
 * Renders a course-upload form as literal HTML mixed with MVC helper output, written straight to
 * the response writer. The form has a category combobox and a file input, and it posts into a
 * hidden iframe so that submitting it does not leave the page.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.CoursesCreator.ViewModels;

namespace Calvanex.CoursesCreator.Views.CreateCourse
{
    public class FromFileUserControl : CalvanexViewUserControl<CreateCourseFromFileViewModel>
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // Set before any field helper runs, because the helpers read this setting when they
            // emit their markup.
            Html.EnableClientValidation();

            writer.Write("<form enctype=\"multipart/form-data\" id=\"create-material-from\" method=\"post\" target=\"create-material-fake-frame\" novalidate=\"novalidate\">\n    <script type=\"text/javascript\">\n        $(function() {\n            $(\"#category-name\").combobox({\n                source: function (request, response) {\n                    var includeClearOption = $('#upload-dialog').data(\"includeClearOption\");\n                    $.post('");
            // The combobox source posts the typed term and the includeClearOption value stored on
            // #upload-dialog to this action, then hands the reply to the autocomplete callback.
            writer.Write(Url.Action("LookupCategories"));
            writer.Write("', { filter: request.term, includeClearOption: includeClearOption }, response);\n                }\n            });\n        });\n    </script>\n\n    <table class=\"form-table\">\n        <tr id=\"category-filter-id\" class=\"first\">\n            <th>");
            writer.Write(Html.LabelFor(m => m.CategoryName));
            writer.Write("</th>\n            <td>\n                <div class=\"validation-message\">\n                    ");
            writer.Write(Html.ValidationMessageFor(m => m.CategoryName));
            writer.Write("\n                </div>\n                <div>\n                    ");
            // The id must match the "#category-name" selector in the script above, or the combobox
            // never attaches.
            var categoryAttributes = new Dictionary<string, object>
            {
                { "id", "category-name" },
                { "data-bind", "value: CategoryName" }
            };
            // The cast picks the overload that treats the dictionary as HTML attributes, not as an
            // object whose properties are read.
            writer.Write(Html.TextBoxFor(m => m.CategoryName, (IDictionary<string, object>)categoryAttributes));
            writer.Write("\n                </div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            writer.Write(Html.LabelFor(m => m.Course));
            writer.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            writer.Write(Html.ValidationMessageFor(m => m.Course));
            writer.Write("</div>\n                <div>");
            // The file type replaces the text type, and the browser sends the file only because
            // the form uses multipart/form-data.
            writer.Write(Html.TextBoxFor(m => m.Course, new { type = "file" }));
            // The name matches the form's target, so the post's response loads in this invisible
            // frame instead of replacing the page.
            writer.Write("</div>\n            </td>\n        </tr>\n    </table>\n</form>\n\n<iframe id=\"create-material-fake-frame\" name=\"create-material-fake-frame\" style=\"display: none\"></iframe>");
        }
    }
}
