namespace Calvanex.MaterialsManagement.Views.Private
{
    using System.Web.Mvc;
    using System.Web.UI;

    public class ActiveIconTemplateUserControl : ViewUserControl
    {
        /// <summary>
        /// Client-side doT template. The icon class and the vertical offset
        /// both follow IsActive. unwrapObservable accepts both observable and plain values.
        /// </summary>
        private const string Template =
            "<script type=\"text/html\" id=\"active-icon\">\n" +
            "\t<div style=\"margin-left: 50%;\">\n" +
            "\t\t{{ var cls = ko.utils.unwrapObservable(it.$data.IsActive) ? \"icon icon-success\" : \"icon icon-fail\"; }}\n" +
            "\t\t{{ var mrgnTop = ko.utils.unwrapObservable(it.$data.IsActive) ? 8 : 5; }}\n" +
            "\t\t<div style=\"margin-left: -8px; margin-top: -{{= mrgnTop }}px;\" class=\"{{= cls }}\"></div>\t\t\t\n" +
            "\t</div>\n" +
            "</script>";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Controls.Add(new LiteralControl(Template));
        }
    }
}
