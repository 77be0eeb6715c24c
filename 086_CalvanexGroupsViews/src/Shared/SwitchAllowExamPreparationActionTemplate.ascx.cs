/*
 * Emits a client script and a Knockout template for toggling a group's exam-preparation
 * permission. Both icons in the template call toogleAllowPreparation, which hands the item, the
 * AllowExamPreparation action URL and the current flag to ToggleAllow.allow. On completion it
 * shows a localized success message.
 */
using System.Web.Mvc;
using System.Web.UI;
using GroupTexts = Calvanex.I18N.Calvanex.Group;

namespace Calvanex.Groups.Views.Shared
{
    public class SwitchAllowExamPreparationActionTemplateUserControl : ViewUserControl
    {
        public SwitchAllowExamPreparationActionTemplateUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Shared/SwitchAllowExamPreparationActionTemplate.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTemplate);
        }

        private void RenderTemplate(HtmlTextWriter writer, Control container)
        {
            writer.Write("<script type=\"text/javascript\">\n    function toogleAllowPreparation (data) {\n        var url = '");
            // The action URL is resolved on the server and written into a single-quoted JavaScript
            // string.
            writer.Write(Url.Action("AllowExamPreparation", "Group"));
            // The callback receives the new state and picks Allowed or Forbidden to append to the
            // ExamPreparation label.
            writer.Write("';\n        ToggleAllow.allow(data, url, data.AllowExamPreparation, function (newState) {\n            var message = \"");
            writer.Write(GroupTexts.ExamPreparation);
            writer.Write("\" + (newState\n                ? \"");
            writer.Write(GroupTexts.Allowed);
            writer.Write("\"\n                : \"");
            writer.Write(GroupTexts.Forbidden);
            writer.Write("\");\n\n            $.Calvanex.showSuccess(message);\n        });\n    }\n</script>\n\n");

            // Other markup selects this markup through a Knockout template binding by the id
            // allow-exam-preparation-action.
            writer.Write("<script type=\"text/html\" id=\"allow-exam-preparation-action\">\n");
            writer.Write("    <a class=\"icon icon-exam-preparation-active action\" title=\"");
            writer.Write(GroupTexts.ExamPreparationEnabledTitle);
            // The active and inactive icons bind visibility to opposite values of
            // AllowExamPreparation(). Both call toogleAllowPreparation, whose name must match the
            // function defined in the script above.
            writer.Write("\" href=\"#\"\n        data-bind=\"click: toogleAllowPreparation, visible: $data.AllowExamPreparation()\">\n    </a>\n\n");
            writer.Write("    <a class=\"icon icon-exam-preparation-inactive action\" title=\"");
            writer.Write(GroupTexts.ExamPreparationDisabledTitle);
            writer.Write("\" href=\"#\"\n        data-bind=\"click: toogleAllowPreparation, visible: !$data.AllowExamPreparation()\">\n    </a>\n</script>");
        }
    }
}
