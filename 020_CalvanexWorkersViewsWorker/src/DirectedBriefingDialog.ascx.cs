/*
 * Renders a dialog with three tabs, each holding a form that posts to the Worker controller's
 * AddBriefingUI action. Each form carries a hidden BriefingType and a data-succeed-note attribute
 * carrying a localized success message. A trailing script turns the markup into jQuery UI tabs and
 * wires the two multiselect inputs to lookup actions. The tabs relabel the dialog's OK button on
 * switch, and the multiselects use separators taken from the WorkerEditViewModel.
 * FrameworkInitialize registers RenderTree as the render delegate, so all output comes from that
 * one method.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Profile;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Workers.ViewModels;
using Calvanex.Briefing.Domain.NotPersisted;
namespace Calvanex.Workers.Views.Worker {
    public class DirectedBriefingDialogUserControl : CalvanexViewUserControl<WorkerEditViewModel> {
        /// <summary>
        /// Static, so it is shared by every instance in the process and flips to true on the first
        /// construction only.
        /// </summary>
        private static bool initialized;
        private static object stringResource;
        /// <summary>
        /// Backs the AutoHandlers property; being static, a value set through one instance is seen
        /// by all instances.
        /// </summary>
        private static int autoHandlers;
        public DirectedBriefingDialogUserControl() {
            // Gives the control its app-relative virtual path, which ASP.NET uses when resolving
            // paths relative to the control.
            this.AppRelativeVirtualPath = "~/Views/Worker/DirectedBriefingDialog.ascx";
            if (!initialized) {
                initialized = true;
            }
        }
        /// <summary>
        /// Reads and writes the static field rather than per-instance state.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers {
            get {
                return autoHandlers;
            }
            set {
                autoHandlers = value;
            }
        }
        protected HttpApplication ApplicationInstance {
            get {
                // A direct cast, so it throws InvalidCastException if the context's application
                // instance is not an HttpApplication.
                return ((HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        protected DefaultProfile Profile {
            get {
                // A direct cast, so it throws if the configured profile object is not a
                // DefaultProfile.
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Builds the htmlAttributes argument for Html.BeginForm; for example, a note "Added"
        /// yields data-succeed-note="Added" on the form tag. A new dictionary per call keeps the
        /// three forms from sharing attribute state.
        /// </summary>
        private static Dictionary<string, object> SucceedNoteAttributes(string note) {
            var attributes = new Dictionary<string, object>();
            attributes.Add("data-succeed-note", note);
            return attributes;
        }
        /// <summary>
        /// Writes the entire control as literal markup, interleaved with three Html.BeginForm
        /// blocks whose disposal emits each closing form tag after its fields.
        /// </summary>
        private void RenderTree(HtmlTextWriter output, Control container) {
            output.Write("<div id=\"directed-briefing-tabs\">\n\t<ul>\n\t\t<li id=\"\"><a href=\"#directed-briefing-tabs-journal\">без проведения</a></li>\n\t\t<li><a href=\"#directed-briefing-tabs-instructions\">по выбранным инструкциям</a></li>\n        <li><a href=\"#directed-briefing-tabs-briefings\">по выбранным инструктажам</a></li>\n\t</ul>\n\t<div id=\"directed-briefing-tabs-journal\" data-dialog-ok-button-name=\"Добавить в журнал\">\n\t\t");
            // First tab: records a directed briefing with only a name and a date, using the "info
            // added" success note.
            using (Html.BeginForm("AddBriefingUI", "Worker", FormMethod.Post,
                SucceedNoteAttributes(Calvanex.Workers.I18N.Workers.DirectedBriefingInfoSuccessfullyAdded))) {
                output.Write("<input type=\"hidden\" name=\"BriefingType\" value=\"");
                // Enum ToString writes the member name, here "Directed", which the model binder
                // can map back to the enum on post.
                output.Write(BriefingType.Directed.ToString());
                output.Write("\" />\n\t\t<table class=\"form-table\">\n\t\t\t<tr class=\"first\">\n\t\t\t\t<th>Наименование</th>\n\t\t\t\t<td>\n\t\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingName\" data-valmsg-replace=\"true\"></span>\n\t\t\t\t\t</div>\n\t\t\t\t\t<input type=\"text\" name=\"BriefingName\" data-val=\"true\" data-val-required=\"Поле &quot;Наименование&quot; обязательно для заполнения\" />\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t\t<tr class=\"last\">\n\t\t\t\t<th>Дата</th>\n\t\t\t\t<td>\n\t\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingDate\" data-valmsg-replace=\"true\"></span>\n\t\t\t\t\t</div>\n\t\t\t\t\t<input type=\"hidden\" name=\"BriefingDate\" class=\"briefing-date-value\" data-val=\"true\" data-val-required=\"Не выбрана дата целевого инструктажа\" />\n\t\t\t\t\t<div class=\"briefing-date\"></div>\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t</table>\n\t\t");
            }
            output.Write("</div>\n\t<div id=\"directed-briefing-tabs-instructions\" data-dialog-ok-button-name=\"Назначить\">\n\t\t");
            // Second tab: same action, but with BriefingType DirectedByInstructions, the schedule
            // success note and an extra required InstructionSet field.
            using (Html.BeginForm("AddBriefingUI", "Worker", FormMethod.Post,
                SucceedNoteAttributes(Calvanex.Workers.I18N.Workers.DirectedBriefingSuccessfullyAddSchedule))) {
                output.Write("<input type=\"hidden\" name=\"BriefingType\" value=\"");
                output.Write(BriefingType.DirectedByInstructions.ToString());
                output.Write("\" />\n\t\t<table class=\"form-table\">\n\t\t\t<tr class=\"first\">\n\t\t\t\t<th>Наименование</th>\n\t\t\t\t<td>\n\t\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingName\" data-valmsg-replace=\"true\"></span>\n\t\t\t\t\t</div>\n\t\t\t\t\t<input type=\"text\" name=\"BriefingName\" data-val=\"true\" data-val-required=\"Поле &quot;Наименование&quot; обязательно для заполнения\" />\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t\t<tr>\n\t\t\t\t<th>Дата</th>\n\t\t\t\t<td>\n\t\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingDate\" data-valmsg-replace=\"true\"></span>\n\t\t\t\t\t</div>\n\t\t\t\t\t<input type=\"hidden\" name=\"BriefingDate\" class=\"briefing-date-value\" data-val=\"true\" data-val-required=\"Не выбрана дата целевого инструктажа\" />\n\t\t\t\t\t<div class=\"briefing-date\"></div>\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t\t<tr class=\"last\">\n\t\t\t\t<th>Инструкции<a class=\"instructionSet-tooltip\" href=\"#\" title=\"Для выбора элементов можно использовать стрелки клавиатуры и клавишу Enter.\">(?)</a></th>\n\t\t\t\t<td>\n\t\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"InstructionSet\" data-valmsg-replace=\"true\"></span>\n\t\t\t\t\t</div>\n\t\t\t\t\t<input type=\"text\" name=\"InstructionSet\" class=\"briefing-multiselect-value\" data-val=\"true\" data-val-required=\"Не выбраны инструкции\" />\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t</table>\n\t\t");
            }
            output.Write("</div>\n    <div id=\"directed-briefing-tabs-briefings\" data-dialog-ok-button-name=\"Назначить\">\n\t\t");
            // Third tab: posts the same BriefingType value as the first tab, so the server sees it
            // apart only by the extra BriefingCause and BriefingsSet fields; BriefingCause has no
            // required rule.
            using (Html.BeginForm("AddBriefingUI", "Worker", FormMethod.Post,
                SucceedNoteAttributes(Calvanex.Workers.I18N.Workers.DirectedBriefingSuccessfullyAddSchedule))) {
                output.Write("<input type=\"hidden\" name=\"BriefingType\" value=\"");
                output.Write(BriefingType.Directed.ToString());
                output.Write("\" />\n\t\t<table class=\"form-table\">\n\t\t\t<tr class=\"first\">\n\t\t\t\t<th>Причина&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</th>\n\t\t\t\t<td>\n\t\t\t\t\t<input type=\"text\" name=\"BriefingCause\" />\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t\t<tr>\n\t\t\t\t<th>Дата</th>\n\t\t\t\t<td>\n\t\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingDate\" data-valmsg-replace=\"true\"></span>\n\t\t\t\t\t</div>\n\t\t\t\t\t<input type=\"hidden\" name=\"BriefingDate\" class=\"briefing-date-value\" data-val=\"true\" data-val-required=\"Не выбрана дата целевого инструктажа\" />\n\t\t\t\t\t<div class=\"briefing-date\"></div>\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t\t<tr class=\"last\">\n\t\t\t\t<th>Инструктажи<a class=\"briefingsSet-tooltip\" href=\"#\" title=\"Для выбора элементов можно использовать стрелки клавиатуры и клавишу Enter.\">(?)</a></th>\n\t\t\t\t<td>\n\t\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingsSet\" data-valmsg-replace=\"true\"></span>\n\t\t\t\t\t</div>\n\t\t\t\t\t<input type=\"text\" name=\"BriefingsSet\" class=\"briefing-multiselect-value\" data-val=\"true\" data-val-required=\"Не выбраны инструктажи\" />\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t</table>\n\t\t");
            }
            // The tabs select handler finds the enclosing dialog's .dialog-ok-button and sets its
            // text from the newly shown panel's data-dialog-ok-button-name, so each tab div's
            // attribute controls the button label.
            output.Write("</div>\n</div>\n<script>\n\t$(function () {\n\t\t$(\"#directed-briefing-tabs\").tabs({\n\t\t\tselect: function (event, ui) {\n\t\t\t\t$(ui.panel).parents('div[role=\"dialog\"]')\n\t\t\t\t\t.find('.dialog-ok-button')\n\t\t\t\t\t.text($(ui.panel).data(\"dialog-ok-button-name\"));\n\t\t\t}\n\t\t});\n\t\t$(\"#directed-briefing-tabs input[name='InstructionSet']\").multiselect({\n\t\t\turl: '");
            // Url.Action with only an action name resolves against the current route's controller,
            // and the result is written unescaped inside a single-quoted script literal.
            output.Write(Url.Action("LookupInstruction"));
            output.Write("',\n\t\t    separator: '");
            // Written as-is into the separator option of the InstructionSet multiselect.
            output.Write(Model.InstructionsListSeparator);
            output.Write("',\n\t\t    createOnEnter: false\n\t\t});\n\t    $(\"#directed-briefing-tabs input[name='BriefingsSet']\").multiselect({\n\t\t    url: '");
            output.Write(Url.Action("LookupBriefing"));
            output.Write("',\n\t\t    separator: '");
            // The briefings multiselect gets its own separator from the model, independent of the
            // instructions one.
            output.Write(Model.BriefingsListSeparator);
            output.Write("',\n\t\t    createOnEnter: false\n\t\t});\n\t});\n</script>");
        }
        /// <summary>
        /// Makes RenderTree the control's render method, so rendering calls it with the writer and
        /// this control as container.
        /// </summary>
        private void BuildControlTree(DirectedBriefingDialogUserControl control) {
            control.SetRenderMethodDelegate(new RenderMethod(RenderTree));
        }
        /// <summary>
        /// Order matters: base initialization runs first, then the string resource pointer is set,
        /// and the render delegate is registered before any rendering can happen.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(stringResource, 0);
            BuildControlTree(this);
        }
    }
}
