/*
 * Renders the commission order section, made up of a hidden commission id, a heading whose link
 * collapses the section, and a table with the order's creation date and number. It writes no form
 * element of its own. The link text, the click handler, the wrapper class and the table's
 * visibility all come from client-side bindings.
 */
using System.Collections.Generic;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;

namespace Calvanex.Activity.Views.Commission
{
    public class EditOrderUserControl : CalvanexViewUserControl<ViewModels.CommissionViewModel>
    {
        public EditOrderUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Commission/EditOrder.ascx";
        }

        protected override void Render(HtmlTextWriter output)
        {
            // The attr binding to currentCommissionId lets the client overwrite the CommissionId
            // value rendered by the server.
            output.Write(Html.HiddenFor(m => m.CommissionId, new Dictionary<string, object> { { "data-bind", "attr: { 'value': currentCommissionId }" } }));
            output.Write("\n\n<h1>Приказ о создании комиссии (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleOrderFormText, click: toggleOrderFormCollapse\"></a>)</h1>\n<div data-bind=\"attr: { 'class': toggleOrderFormClass }\">\n    <table class=\"form-table\" data-bind=\"visible: showOrderForm\">\n        <tr>\n            <th>");
            output.Write(Html.LabelFor(m => m.Commission.CreateDate));
            output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            output.Write(Html.ValidationMessageFor(m => m.Commission.CreateDate));
            output.Write("</div>\n                <div>");
            // The date-picker class marks this box as a date field, and its text is bound to
            // createDateText rather than to the model property.
            output.Write(Html.TextBoxFor(m => m.Commission.CreateDate, new Dictionary<string, object>
            {
                { "class", "date-picker" },
                { "data-bind", "value: createDateText" }
            }));
            output.Write("</div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            output.Write(Html.LabelFor(m => m.Commission.OrderNumber));
            output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            output.Write(Html.ValidationMessageFor(m => m.Commission.OrderNumber));
            output.Write("</div>\n                <div>");
            // Unlike the other inputs, the order number has no data-bind, so its initial value
            // comes only from the server-rendered model.
            output.Write(Html.TextBoxFor(m => m.Commission.OrderNumber));
            output.Write("</div>\n            </td>\n        </tr>\n    </table>\n</div>");
        }
    }
}
