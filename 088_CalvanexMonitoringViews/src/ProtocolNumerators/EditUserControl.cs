/*
 * Renders the edit form for one protocol numerator: a name, a template with four links that insert
 * date and counter tokens at the caret, a starting counter value and a default flag. Every input
 * has a data-bind attribute that ties it to the client-side view-model property of the same name,
 * so one form serves both adding and editing. FrameworkInitialize registers RenderTree as the
 * render delegate, and RenderTree writes all the markup directly, ending with the script that
 * wires the token links.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Monitoring.ViewModels;
using ProtocolNumeratorStrings = Calvanex.I18N.Domain.ProtocolNumerators;

namespace Calvanex.Monitoring.Views.ProtocolNumerators
{
    public class EditUserControl : CalvanexViewUserControl<ProtocolNumeratorEditViewModel>
    {
        public EditUserControl()
        {
            base.AppRelativeVirtualPath = "~/Views/ProtocolNumerators/Edit.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Rendering goes through RenderTree instead of child controls, so every piece of
            // markup is written straight to the HtmlTextWriter.
            SetRenderMethodDelegate(new RenderMethod(RenderTree));
        }

        private void RenderTree(HtmlTextWriter output, Control parameterContainer)
        {
            // Client validation is switched on before the form starts, so the ValidationMessageFor
            // helpers below can emit client-side rules for their fields.
            Html.EnableClientValidation();
            // This copy of Id sits outside the form and is not posted; its fixed element id lets
            // page scripts read the Id of the record being edited.
            output.Write(Html.HiddenFor(m => m.Id, new { id = "CurrentlyEditedProtNumId", data_bind = "value: Id" }));
            output.Write("\n\n");
            // Disposing the using block writes the closing form tag, so only fields written inside
            // it are posted to the Edit action; autocomplete is off to stop browser suggestions.
            using (Html.BeginForm("Edit", "ProtocolNumerators", FormMethod.Post, new { id = "protocol-numerator-edit-form", autocomplete = "off" }))
            {
                // This second hidden Id is inside the form, so the bound Id is posted with the
                // other fields.
                output.Write(Html.HiddenFor(m => m.Id, new Dictionary<string, object> { { "data-bind", "value: Id" } }));
                output.Write("\n<table class=\"form-table\">\n    <tr>\n        <th>");
                output.Write(Html.LabelFor(m => m.NumeratorName));
                output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">\n                ");
                output.Write(Html.ValidationMessageFor(m => m.NumeratorName));
                output.Write("\n                ");
                output.Write(Html.TextBoxFor(m => m.NumeratorName, new { data_bind = "value: NumeratorName" }));
                output.Write("\n            </div>\n        </td>\n    </tr>\n    <tr>\n        <th>");
                output.Write(Html.LabelFor(m => m.NumeratorTemplate));
                // These href "#" links only serve as click targets for the script at the end;
                // their text is the localized token name.
                output.Write("</th>\n        <td>\n            <a id=\"numerator-templ-el-day\" href=\"#\">");
                output.Write(ProtocolNumeratorStrings.NumeratorTemplateElementDay);
                output.Write("</a>\n            <a id=\"numerator-templ-el-month\" href=\"#\">");
                output.Write(ProtocolNumeratorStrings.NumeratorTemplateElementMonth);
                output.Write("</a>\n            <a id=\"numerator-templ-el-year\" href=\"#\">");
                output.Write(ProtocolNumeratorStrings.NumeratorTemplateElementYear);
                output.Write("</a>\n            <a id=\"numerator-templ-el-iterator\" href=\"#\">");
                output.Write(ProtocolNumeratorStrings.NumeratorTemplateElementIterator);
                output.Write("</a>\n            <br />\n            <div class=\"calvanex-validation-error\">\n                ");
                output.Write(Html.ValidationMessageFor(m => m.NumeratorTemplate));
                output.Write("\n                ");
                // The script below finds this box by the id numerator-template, so changing that
                // id breaks token insertion.
                output.Write(Html.TextBoxFor(m => m.NumeratorTemplate, new { data_bind = "value: NumeratorTemplate", id = "numerator-template" }));
                output.Write("\n            </div>\n        </td>\n    </tr>\n    <tr>\n        <th>");
                output.Write(Html.LabelFor(m => m.InitialIteratorValue));
                output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">\n                ");
                output.Write(Html.ValidationMessageFor(m => m.InitialIteratorValue));
                output.Write("\n            </div>\n            <div style=\"width: 100px;\">\n                ");
                output.Write(Html.TextBoxFor(m => m.InitialIteratorValue, new { data_bind = "value: InitialIteratorValue", id = "initial-iterator", style = "width: 100px;" }));
                output.Write("\n            </div>\n        </td>\n    </tr>\n    <tr class=\"checkbox last\">\n        <th>");
                output.Write(Html.LabelFor(m => m.IsDefault));
                output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">\n                ");
                output.Write(Html.ValidationMessageFor(m => m.IsDefault));
                output.Write("\n            </div>\n            <div style=\"width: 100px;\">\n                ");
                // A checkbox binds through checked rather than value, so the view model gets a
                // boolean.
                output.Write(Html.CheckBoxFor(m => m.IsDefault, new { data_bind = "checked: IsDefault", style = "width: 15px;" }));
                output.Write("\n            </div>\n        </td>\n    </tr>\n</table>\n");
            }
            // The handlers are bound right away, so the links must already exist above.
            // pasteInPlace inserts the token at the caret and puts the caret just after it. For
            // example, with "AB" and the caret at 1, Year gives "AyyyyB" and a caret at 1 + 4 = 5.
            // An empty box, or a caret at the end, simply appends the token.
            output.Write("<script type=\"text/javascript\">\n    $('#numerator-templ-el-day').click(function () {\n        pasteInPlace('dd');\n    });\n    $('#numerator-templ-el-month').click(function () {\n        pasteInPlace('MM');\n    });\n    $('#numerator-templ-el-year').click(function () {\n        pasteInPlace('yyyy');\n    });\n    $('#numerator-templ-el-iterator').click(function () {\n        pasteInPlace('i');\n    });\n\n    function pasteInPlace(input) {\n        var numerator = document.querySelector('#numerator-template');\n        var str = numerator.value;\n        var ind = numerator.selectionStart;\n        var num = ind + input.length;\n        var result;\n\n        if (str.length == 0 || str.length == ind)\n            result = str + input;\n        else \n            result = str.slice(0, ind) + input + str.slice(ind);\n\n        numerator.value = result;\n        numerator.focus();\n        numerator.setSelectionRange(num, num);\n    }\n</script>");
        }
    }
}
