/*
 * Emits a client script and a Knockout template for toggling a group's exam permission. Both icons
 * in the template call toogleAllowExam, which passes the item, the AllowExam action URL and the
 * current AllowExam value to ToggleAllow.allow. Its callback then shows a localized success
 * message.
 */
using System.Web.Mvc;
using System.Web.UI;
using GroupTexts = Calvanex.I18N.Calvanex.Group;

namespace Calvanex.Groups.Views.Shared
{
    public class SwitchAllowExamActionTemplateUserControl : ViewUserControl
    {
        public SwitchAllowExamActionTemplateUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Shared/SwitchAllowExamActionTemplate.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTemplate);
        }

        private void RenderTemplate(HtmlTextWriter writer, Control container)
        {
            writer.Write("<script type=\"text/javascript\">\n    function toogleAllowExam(data) {\n        var url = '");
            // Url.Action resolves the route on the server, so the script carries the application's
            // actual URL for AllowExam.
            writer.Write(Url.Action("AllowExam", "Group"));
            writer.Write("';\n        ToggleAllow.allow(data, url, data.AllowExam, function (newState) {\n            var message = \"");
            writer.Write(GroupTexts.Examination);
            // The callback's newState picks the Allowed or the Forbidden text, which is appended
            // to the Examination label.
            writer.Write("\" + (newState\n                ? \"");
            writer.Write(GroupTexts.Allowed);
            writer.Write("\"\n                : \"");
            writer.Write(GroupTexts.Forbidden);
            writer.Write("\");\n\n            $.Calvanex.showSuccess(message);\n        });\n    }\n</script>\n\n");

            writer.Write("<script type=\"text/html\" id=\"allow-exam-action\">\n");
            writer.Write("    <a class=\"icon icon-examination-active action\" title=\"");
            writer.Write(GroupTexts.ExaminationEnabledTitle);
            // Only one icon shows at a time: this one while AllowExam() is true, and the next
            // while it is false. AllowExam is read as a function, so each bound item must expose
            // it as one.
            writer.Write("\" href=\"#\"\n        data-bind=\"click: toogleAllowExam, visible: $data.AllowExam()\">\n    </a>\n\n");
            writer.Write("    <a class=\"icon icon-examination-inactive action\" title=\"");
            writer.Write(GroupTexts.ExaminationDisabledTitle);
            writer.Write("\" href=\"#\"\n        data-bind=\"click: toogleAllowExam, visible: !$data.AllowExam()\">\n    </a>\n</script>");
        }
    }
}
