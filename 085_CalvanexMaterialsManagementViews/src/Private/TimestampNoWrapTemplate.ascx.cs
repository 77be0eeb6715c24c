/*
 * Adds, as a literal child at initialization, a doT template with id timestamp-no-wrap that prints
 * the row's Timestamp, observable or plain, in a grey span that never wraps.
 */
namespace Calvanex.MaterialsManagement.Views.Private
{
    using System.Web.Mvc;
    using System.Web.UI;

    public class TimestampNoWrapTemplateUserControl : ViewUserControl
    {
        private const string Template =
            "<script type=\"text/html\" id=\"timestamp-no-wrap\">\n" +
            "\t<span style=\"white-space: nowrap; color:#585A5E;\">{{= ko.utils.unwrapObservable(it.$data.Timestamp) }}</span>\n" +
            "</script>\n";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Controls.Add(new LiteralControl(Template));
        }
    }
}
