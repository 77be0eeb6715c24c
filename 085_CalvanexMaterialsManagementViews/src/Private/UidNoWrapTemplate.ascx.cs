/*
 * Adds, as a literal child at initialization, a doT template with id uid-no-wrap that prints the
 * row's UniqueId, observable or plain, in a grey span that never wraps.
 */
namespace Calvanex.MaterialsManagement.Views.Private
{
    using System.Web.Mvc;
    using System.Web.UI;

    public class UidNoWrapTemplateUserControl : ViewUserControl
    {
        private const string Template =
            "<script type=\"text/html\" id=\"uid-no-wrap\">\n" +
            "\t<span style=\"white-space: nowrap; color:#585A5E;\">{{= ko.utils.unwrapObservable(it.$data.UniqueId) }}</span>\n" +
            "</script>";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Controls.Add(new LiteralControl(Template));
        }
    }
}
