/*
 * Renders the send-to-study-flow dialog form, which posts to the Group controller's
 * SendToStudyFlow action. Inside is a small table with a span for the selected employee count and
 * a text box for the study flow name, with its validation message.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.StudyFlows.ViewModels;
using GroupTexts = Calvanex.I18N.Calvanex.Group;

namespace Calvanex.Groups.Views.Group
{
    public class SendToStudyFlowUserControl : CalvanexViewUserControl<StudyFlowPackageUploadViewModel>
    {
        public SendToStudyFlowUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Group/SendToStudyFlow.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderForm);
        }

        private void RenderForm(HtmlTextWriter writer, Control container)
        {
            // Disposing the form object writes the closing form tag, so all of the dialog markup
            // has to be written inside this using block.
            using (Html.BeginForm("SendToStudyFlow", "Group", FormMethod.Post, new { id = "send-to-study-flow-dialog", autocomplete = "off" }))
            {
                writer.Write("<div id=\"send-to-study-flow-form\">\n        <div id=\"send-to-study-flow-block\">\n");
                writer.Write("            <table class=\"form-table\">\n            <tr>\n                <th>");
                writer.Write(GroupTexts.SelectedEmployees);
                writer.Write("</th>\n                <td><span id=\"count-of-employees\"></span></td>\n            </tr>\n");
                writer.Write("            <tr>\n                <th>");
                writer.Write(GroupTexts.StudyFlowToSend);
                writer.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
                // The validation message is placed above the text box, so an error for
                // StudyFlowName shows in the same table cell.
                writer.Write(Html.ValidationMessageFor(m => m.StudyFlowName));
                writer.Write("</div>\n                    <div>\n                    ");
                // MVC turns data_bind into a data-bind attribute, which binds the box's value to
                // StudyFlowName in the Knockout view model.
                writer.Write(Html.TextBoxFor(m => m.StudyFlowName, new { id = "study-flow-name", style = "width: 130px;", data_bind = "value: StudyFlowName" }));
                writer.Write("\n                    </div>\n                </td>\n            </tr>\n            </table>\n        </div>\n    </div>\n");
            }
        }
    }
}
