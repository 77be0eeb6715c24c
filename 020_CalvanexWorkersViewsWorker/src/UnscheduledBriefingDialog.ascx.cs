/*
 * Renders a three-tab dialog body for adding an unscheduled briefing to a worker, with a separate
 * form in each tab that posts to the AddBriefingUI action of the Worker controller. The
 * constructor fixes the view path, FrameworkInitialize registers Frame as the render delegate, and
 * Frame then writes all the markup and a script in one pass. The tabs differ in the fields they
 * collect: a cause and date, a set of chosen briefings, or chosen instructions with an optional
 * examination. The script turns the tabs on, loads the instruction list when the dialog first
 * opens, and ties the question-count field to the examination checkbox.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;

using Calvanex.Core.Mvc;

using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Workers.ViewModels;

namespace Calvanex.Workers.Views.Worker {

	/// <summary>
	/// The model is WorkerEditViewModel, and the only member of it that is read here is
	/// InstructionsListSeparator.
	/// </summary>
	public class UnscheduledBriefingDialogUserControl : CalvanexViewUserControl<WorkerEditViewModel> {

		public UnscheduledBriefingDialogUserControl() {
			AppRelativeVirtualPath = "~/Views/Worker/UnscheduledBriefingDialog.ascx";
		}

		override protected void FrameworkInitialize() {
			base.FrameworkInitialize();
			// Base initialization runs first and then Frame is registered, so rendering this
			// control calls Frame instead of rendering child controls.
			SetRenderMethodDelegate(Frame);
		}

		private void Frame(HtmlTextWriter output, Control container) {
			output.Write(
				"<div id=\"unscheduled-briefing-tabs\">\n" +
				"\t<ul>\n" +
				"\t\t<li><a href=\"#unscheduled-briefing-tabs-profession\">по профессии</a></li>\n" +
				"\t\t<li><a href=\"#unscheduled-briefing-tabs-instructions\">по выбранным инструкциям</a></li>\n" +
				"\t\t<li><a href=\"#unscheduled-briefing-tabs-briefings\">по выбранным инструктажам</a></li>\n" +
				"\t</ul>\n" +
				"\t<div id=\"unscheduled-briefing-tabs-profession\">\n" +
				"\t\t");
			// Disposing the form at the end of the using block writes its closing tag, so the
			// hidden type and inputs written inside belong to this form only. Because of this, the
			// three forms can repeat field names such as BriefingCause and BriefingDate without
			// clashing.
			using (Html.BeginForm("AddBriefingUI", "Worker")) {
				output.Write("<input type=\"hidden\" name=\"BriefingType\" value=\"");
				// The enum name is written, not its number, so the posted BriefingType is text
				// such as Profession.
				output.Write(BriefingType.Profession.ToString());
				output.Write(
					"\" />\n" +
					"\t\t<table class=\"form-table\">\n" +
					"\t\t\t<tr class=\"first\">\n" +
					"\t\t\t\t\n" +
					"\t\t\t\t<th>Причина&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<input type=\"text\" name=\"BriefingCause\" />\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t\t<tr class=\"last\">\n" +
					"\t\t\t\t<th>Дата</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<div class=\"calvanex-validation-error\">\n" +
					"\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingDate\" data-valmsg-replace=\"true\"></span>\n" +
					"\t\t\t\t\t</div>\n" +
					"\t\t\t\t\t<input type=\"hidden\" name=\"BriefingDate\" class=\"briefing-date-value\" data-val=\"true\" data-val-required=\"Не выбрана дата внепланового инструктажа\" />\n" +
					"\t\t\t\t\t<div class=\"briefing-date\"></div>\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t</table>\n" +
					"\t\t");
			}
			// This closes the profession tab. The briefings panel comes next in the markup even
			// though the tab list names it last, because jQuery UI tabs match panels to tabs by
			// the href ids, not by their order.
			output.Write(
				"</div>\n" +
				"    \t<div id=\"unscheduled-briefing-tabs-briefings\">\n" +
				"\t\t");
			using (Html.BeginForm("AddBriefingUI", "Worker")) {
				output.Write("<input type=\"hidden\" name=\"BriefingType\" value=\"");
				// This tab posts the same Profession type as the first tab. It differs only by the
				// extra BriefingsSet field, whose required rule makes choosing at least one
				// briefing mandatory on the client.
				output.Write(BriefingType.Profession.ToString());
				output.Write(
					"\" />\n" +
					"\t\t<table class=\"form-table\">\n" +
					"\t\t\t<tr class=\"first\">\n" +
					"\t\t\t\t<th>Причина&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<input type=\"text\" name=\"BriefingCause\" />\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t\t<tr>\n" +
					"\t\t\t\t<th>Дата</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<div class=\"calvanex-validation-error\">\n" +
					"\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingDate\" data-valmsg-replace=\"true\"></span>\n" +
					"\t\t\t\t\t</div>\n" +
					"\t\t\t\t\t<input type=\"hidden\" name=\"BriefingDate\" class=\"briefing-date-value\" data-val=\"true\" data-val-required=\"Не выбрана дата внепланового инструктажа\" />\n" +
					"\t\t\t\t\t<div class=\"briefing-date\"></div>\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t\t<tr class=\"last\">\n" +
					"\t\t\t\t<th>Инструктажи<a class=\"briefingsSet-tooltip\" href=\"#\" title=\"Для выбора элементов можно использовать стрелки клавиатуры и клавишу Enter.\">(?)</a></th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<div class=\"calvanex-validation-error\">\n" +
					"\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingsSet\" data-valmsg-replace=\"true\"></span>\n" +
					"\t\t\t\t\t</div>\n" +
					"\t\t\t\t\t<input type=\"text\" name=\"BriefingsSet\" class=\"briefing-multiselect-value\" data-val=\"true\" data-val-required=\"Не выбраны инструктажи\" />\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t</table>\n" +
					"\t\t");
			}
			output.Write(
				"</div>\n" +
				"\t<div id=\"unscheduled-briefing-tabs-instructions\">\n" +
				"\t\t");
			// This form writes no hidden type before the table; its BriefingType comes from the
			// checkbox and the hidden input written further down.
			using (Html.BeginForm("AddBriefingUI", "Worker")) {
				output.Write(
					"<table class=\"form-table\">\n" +
					"\t\t\t<tr class=\"first\">\n" +
					"\t\t\t\t<th>Наименование</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<div class=\"calvanex-validation-error\">\n" +
					"\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingName\" data-valmsg-replace=\"true\"></span>\n" +
					"\t\t\t\t\t</div>\n" +
					"\t\t\t\t\t<input type=\"text\" name=\"BriefingName\" data-val=\"true\" data-val-required=\"Поле &quot;Наименование&quot; обязательно для заполнения\" />\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t\t<tr>\n" +
					"\t\t\t\t<th>Причина&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<input type=\"text\" name=\"BriefingCause\" />\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t\t<tr>\n" +
					"\t\t\t\t<th>Дата</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<div class=\"calvanex-validation-error\">\n" +
					"\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"BriefingDate\" data-valmsg-replace=\"true\"></span>\n" +
					"\t\t\t\t\t</div>\n" +
					"\t\t\t\t\t<input type=\"hidden\" name=\"BriefingDate\" class=\"briefing-date-value\" data-val=\"true\" data-val-required=\"Не выбрана дата внепланового инструктажа\" />\n" +
					"\t\t\t\t\t<div class=\"briefing-date\"></div>\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t\t<tr>\n" +
					"\t\t\t\t<th>Пройти экзамен</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<input style=\"width: auto\" type=\"checkbox\" id=\"BriefingType\"  name=\"BriefingType\" data-val=\"true\" value=\"");
				// The checkbox and the hidden input share the name BriefingType. A checked box
				// therefore posts two values, Examination and then Instruction, while an unchecked
				// box posts only Instruction.
				output.Write(BriefingType.Examination.ToString());
				output.Write(
					"\"/>\n" +
					"\t\t\t\t\t<input type=\"hidden\" name=\"BriefingType\" value=\"");
				output.Write(BriefingType.Instruction.ToString());
				// QuestionInTicket starts disabled, and a disabled input is left out of the post,
				// so a question count reaches the server only after the examination box is ticked.
				// Once the field is enabled, its client rules ask for a value from 1 to 99.
				output.Write(
					"\" />\t\t\t\t\t\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t\t<tr>\n" +
					"\t\t\t\t<th>Вопросов в экзамене</th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<div class=\"calvanex-validation-error\">\n" +
					"\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"QuestionInTicket\" data-valmsg-replace=\"true\"></span>\n" +
					"\t\t\t\t\t</div>\n" +
					"\t\t\t\t\t<input disabled type=\"number\" id=\"QuestionInTicket\" \r\n" +
					"\t\t\t\t\t\tdata-val=\"true\" \r\n" +
					"\t\t\t\t\t\tdata-val-required=\"Поле &quot;Вопросов в экзамене&quot; обязательно для заполнения\"\r\n" +
					"\t\t\t\t\t\tdata-val-range=\"Необходимо ввести число от 1 до 99\"\r\n" +
					"\t\t\t\t\t\tdata-val-range-max=\"99\" \r\n" +
					"\t\t\t\t\t\tdata-val-range-min=\"1\" \r\n" +
					"\t\t\t\t\t\tname=\"QuestionInTicket\"/>\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t\t<tr class=\"last\">\n" +
					"\t\t\t\t<th>Инструкции<a class=\"instructionSet-tooltip\" href=\"#\" title=\"Для выбора элементов можно использовать стрелки клавиатуры и клавишу Enter.\">(?)</a></th>\n" +
					"\t\t\t\t<td>\n" +
					"\t\t\t\t\t<div class=\"calvanex-validation-error\">\n" +
					"\t\t\t\t\t\t<span class=\"field-validation-valid\" data-valmsg-for=\"InstructionSet\" data-valmsg-replace=\"true\"></span>\n" +
					"\t\t\t\t\t</div>\n" +
					"\t\t\t\t\t<input type=\"text\" name=\"InstructionSet\" class=\"briefing-multiselect-value\" data-val=\"true\" data-val-required=\"Не выбраны инструкции\" />\n" +
					"\t\t\t\t</td>\n" +
					"\t\t\t</tr>\n" +
					"\t\t</table>\n" +
					"\t\t");
			}
			// The script runs on document ready. instructionLoaded lives in that closure, so every
			// later opening of the dialog on the same page shares it.
			output.Write(
				"</div>\n" +
				"</div>\n" +
				"<script>\n" +
				"\t$(function () {\n" +
				"\t\tvar instructionLoaded = false;\n" +
				"\n" +
				"\t\t$(\"#unscheduled-briefing-tabs\").tabs();\n" +
				"\n" +
				"        $('#unscheduled-briefing-dialog').on('open', function () {\n" +
				"\t\t\tif (!instructionLoaded) {\n" +
				"\t\t\t\t$.post('");
			// No controller name is given, so the URL is built for LookupInstruction on the
			// controller of the current request. The post sends an empty filter and empty selected
			// items.
			output.Write(Url.Action("LookupInstruction"));
			// instructionLoaded is set only inside done, so a failed lookup leaves it false and
			// the next opening of the dialog posts again. After one success, the multiselect is
			// not rebuilt on later openings.
			output.Write(
				"', { filter: '', selectedItems: '' }).done(function (instructions) {\n" +
				"\t\t\t\t\tinstructionLoaded = true;\n" +
				"\t\t\t\t\t$(\"#unscheduled-briefing-tabs input[name='InstructionSet']\").multiselect({\n" +
				"\t\t\t\t\t\tdata: instructions,\n" +
				"\t\t\t\t\t\tseparator: '");
			// The separator is written as is inside a single-quoted script string, so it must not
			// contain a quote or a backslash, or the script will break.
			output.Write(Model.InstructionsListSeparator);
			// Ticking the checkbox enables QuestionInTicket and sets its data-val to true.
			// Unticking disables the field again and empties its message span, so an error left
			// from an earlier attempt does not stay on screen.
			output.Write(
				"',\n" +
				"\t\t\t\t\t\tcreateOnEnter: false\n" +
				"\t\t\t\t\t});\n" +
				"\t\t\t\t});\n" +
				"\t\t\t}\n" +
				"        });\n" +
				"        \n" +
				"        $('#BriefingType').change(function () {\n" +
				"\t\t\tif (this.checked) {\n" +
				"\t\t\t\t$(\"#QuestionInTicket\").prop('disabled', false);\n" +
				"                $(\"#QuestionInTicket\").attr(\"data-val\", true);\n" +
				"\t\t\t}\n" +
				"\t\t\telse {\n" +
				"\t\t\t\t$(\"#QuestionInTicket\").prop('disabled', true);\n" +
				"                $(\"#QuestionInTicket\").attr(\"data-val\", false);\n" +
				"\t\t\t\t$('span[data-valmsg-for=\"QuestionInTicket\"]').html(\"\");\n" +
				"\t\t\t}\n" +
				"        });\n" +
				"    });\n" +
				"</script>");
		}
	}
}
