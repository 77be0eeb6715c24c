/*
 * Adds a client-side doT template, id exists-icon, that draws a success or fail icon from the
 * row's Exists value; unwrapObservable accepts either a knockout observable or a plain value. A
 * success icon is lifted 8px and a fail icon 5px.
 */
namespace Calvanex.MaterialsManagement.Views.Private
{
    using System.Web.Mvc;
    using System.Web.UI;

    public class ExistsIconTemplateUserControl : ViewUserControl
    {
        private const string Template =
            "<script type=\"text/html\" id=\"exists-icon\">\n" +
            "\t<div style=\"margin-left: 50%;\">\n" +
            "\t\t{{ var cls = ko.utils.unwrapObservable(it.$data.Exists) ? \"icon icon-success\" : \"icon icon-fail\"; }}\n" +
            "\t\t{{ var mrgnTop = ko.utils.unwrapObservable(it.$data.Exists) ? 8 : 5; }}\n" +
            "\t\t<div style=\"margin-left: -8px; margin-top: -{{= mrgnTop}}px;\" class=\"{{= cls }}\"></div>\n" +
            "\t</div>\n" +
            "</script>";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Controls.Add(new LiteralControl(Template));
        }
    }
}
