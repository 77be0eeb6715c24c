/*
 * Renders the "new internship" form as HTML table rows inside an MVC form that posts to the New
 * action of the Internship controller. The control writes all of its markup itself through
 * RenderForm, which FrameworkInitialize registers as the render delegate. Each row is built from
 * the same sequence of shared fragments: label, validation message, editor. After the table, it
 * emits a script that defines initNewDialogControls(dialog). That function wires date pickers,
 * lookup comboboxes and the instructor multiselect to the form's fields.
 */
using System;
using System.Web;
using System.Web.UI;

using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Core.Mvc;

using Calvanex.Internship.I18N;
using Calvanex.Internship.Models;

using InternshipStrings = Calvanex.Internship.I18N.Internship;

namespace Calvanex.Internship.Views.Internship
{
	public class NewUserControl : CalvanexViewUserControl<NewInternshipViewModel>
	{
		/// <summary>
		/// Each row is written as label, HeaderEnd, validation message, ValidationEnd, editor,
		/// RowEnd. HeaderEnd closes the th, then opens the td and the validation div. RowEnd closes
		/// the row and opens the next row's th, so editing one of these constants changes every
		/// row.
		/// </summary>
		private const string HeaderEnd = "</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">";
		private const string ValidationEnd = "</div>\n\t\t\t\t";
		private const string RowEnd = "\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>";
		/// <summary>
		/// Class placed on the hidden inputs that carry selected ids; nothing in this file reads
		/// it.
		/// </summary>
		private const string HiddenClass = "clear-on-reset-hidden";

		public NewUserControl()
		{
			// Gives the control the virtual path of its markup file so ASP.NET can resolve it like
			// the .ascx it stands for.
			AppRelativeVirtualPath = "~/Views/Internship/New.ascx";
		}

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			// Rendering runs through RenderForm instead of child controls, so every byte of output
			// comes from the writes below.
			SetRenderMethodDelegate(RenderForm);
		}

		private void RenderForm(HtmlTextWriter output, Control container)
		{
			// Disposing the form at the end of the using block writes the closing form tag after
			// the table and script.
			using (Html.BeginForm("New", "Internship"))
			{
				output.Write("<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");

				output.Write(Html.LabelFor(m => m.WorkerId));
				output.Write(HeaderEnd);
				output.Write(Html.ValidationMessageFor(m => m.WorkerId));
				output.Write(ValidationEnd);
				// The hidden WorkerId field is what posts with the form. The visible text input
				// has no name, so it is only for searching; the script fills both fields when a
				// worker is picked.
				output.Write(Html.HiddenFor(m => m.WorkerId, new { @class = HiddenClass }));
				output.Write("\n\t\t\t\t<input type=\"text\" id=\"new-internship-worker\" />");
				output.Write(RowEnd);

				output.Write(Html.LabelFor(m => m.ProfessionId));
				output.Write(HeaderEnd);
				output.Write(Html.ValidationMessageFor(m => m.ProfessionId));
				output.Write(ValidationEnd);
				output.Write(Html.HiddenFor(m => m.ProfessionId, new { @class = HiddenClass }));
				output.Write("\n\t\t\t\t<input type=\"text\" id=\"new-internship-profession\" />");
				output.Write(RowEnd);

				output.Write(Html.LabelFor(m => m.StartDate));
				output.Write(HeaderEnd);
				output.Write(Html.ValidationMessageFor(m => m.StartDate));
				output.Write(ValidationEnd);
				// All three date boxes share the input-date class so one datepicker call covers
				// them. The script finds each box by its explicit id.
				output.Write(Html.TextBoxFor(m => m.StartDate, new { @class = "input-date", id = "newDialogStartDate" }));
				output.Write(RowEnd);

				output.Write(Html.LabelFor(m => m.EndDate));
				output.Write(HeaderEnd);
				output.Write(Html.ValidationMessageFor(m => m.EndDate));
				output.Write(ValidationEnd);
				output.Write(Html.TextBoxFor(m => m.EndDate, new
				{
					@class = "input-date",
					id = "newDialogEndDate",
					data_val_daterange = InternshipStrings.EndDateCantBeEarlierThenStartDate
				}));
				output.Write(RowEnd);

				output.Write(Html.LabelFor(m => m.ShiftCount));
				output.Write(HeaderEnd);
				output.Write(Html.ValidationMessageFor(m => m.ShiftCount));
				output.Write(ValidationEnd);
				output.Write(Html.TextBoxFor(m => m.ShiftCount));
				output.Write(RowEnd);

				output.Write(Html.LabelFor(m => m.MentorId));
				output.Write(HeaderEnd);
				output.Write(Html.ValidationMessageFor(m => m.MentorId));
				output.Write(ValidationEnd);
				output.Write(Html.HiddenFor(m => m.MentorId, new { @class = HiddenClass }));
				output.Write("\n\t\t\t\t<input type=\"text\" id=\"new-internship-mentor\" />");
				output.Write(RowEnd);

				output.Write(Html.LabelFor(m => m.ResponsibleInstructors));
				output.Write(HeaderEnd);
				output.Write(Html.ValidationMessageFor(m => m.ResponsibleInstructors));
				output.Write(ValidationEnd);
				// The id is overridden so the script's multiselect can find this hidden field.
				// Selected instructors are joined with ';', per the separator option.
				output.Write(Html.HiddenFor(m => m.ResponsibleInstructors, new { @class = HiddenClass, id = "new-internship-instructors" }));
				output.Write(RowEnd);

				output.Write(Html.LabelFor(m => m.ExamPlannedDate));
				output.Write(HeaderEnd);
				output.Write(Html.ValidationMessageFor(m => m.ExamPlannedDate));
				output.Write(ValidationEnd);
				output.Write(Html.TextBoxFor(m => m.ExamPlannedDate, new
				{
					@class = "input-date",
					id = "newDialogExamPlannedDate",
					data_val_daterange = InternshipStrings.ExamDateCantBeEarlierThenEndDate
				}));
				// The last row is written by hand instead of with RowEnd, so it can carry class
				// "last" and its cell the "checkbox" class.
				output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr class=\"last\">\n\t\t\t<th>");

				output.Write(Html.LabelFor(m => m.Finished));
				output.Write("</th>\n\t\t\t<td  class=\"checkbox\">\n\t\t\t\t<div class=\"calvanex-validation-error\">");
				output.Write(Html.ValidationMessageFor(m => m.Finished));
				output.Write(ValidationEnd);
				output.Write(Html.CheckBoxFor(m => m.Finished));

				// Selecting or typing a start date copies it into the end date's
				// data-val-daterange-min. Selecting or typing an end date does the same for the
				// exam date, giving the chain start ≤ end ≤ exam. For example, choosing a start
				// date writes that date text into the end date box's min attribute.
				output.Write(
					"\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n\n" +
					"\t<script type=\"text/javascript\">\n" +
					"\t\tfunction initNewDialogControls(dialog) {\n" +
					"            dialog.find('.input-date').datepicker();\n" +
					"            var newDialogStartDate = dialog.find('#newDialogStartDate');\n" +
					"            var newDialogEndDate = dialog.find('#newDialogEndDate');\n" +
					"            var newDialogExamPlannedDate = dialog.find('#newDialogExamPlannedDate');\n" +
					"\n" +
					"\t\t\tnewDialogStartDate.datepicker(\"option\", \"onSelect\", function (dateText, picker) {\n" +
					"\t\t\t\tnewDialogEndDate.attr(\"data-val-daterange-min\", dateText);\n" +
					"\t\t\t});\n" +
					"\t\t\tnewDialogEndDate.datepicker(\"option\", \"onSelect\", function (dateText, picker) {\n" +
					"\t\t\t\tnewDialogExamPlannedDate.attr(\"data-val-daterange-min\", dateText);\n" +
					"            });\n" +
					"\n" +
					"            newDialogStartDate.on('change', function () {\n" +
					"                newDialogEndDate.attr(\"data-val-daterange-min\", newDialogStartDate.val());\n" +
					"            });\n" +
					"            newDialogEndDate.on('change', function () {\n" +
					"                newDialogExamPlannedDate.attr(\"data-val-daterange-min\", newDialogEndDate.val());\n" +
					"            });\n" +
					"\n" +
					"\t\t\tvar workerTextEdit = dialog.find('#new-internship-worker');\n" +
					"\t\t\tworkerTextEdit.combobox({\n" +
					"\t\t\t\tsource: function (request, response) {\n" +
					"\t\t\t\t\t$.post('");
				// The worker combobox posts the typed text as filter and passes the reply straight
				// to the autocomplete response callback. Picking a worker stores the id and label,
				// clears ProfessionId, then fetches that worker's professions.
				output.Write(Url.Action("LookupWorker"));
				output.Write(
					"', { filter: request.term }, response);\n" +
					"\t\t\t\t}\n" +
					"\t\t\t});\n" +
					"\t\t\tworkerTextEdit.bind('autocompleteselect', function (ev, ui) {\n" +
					"\t\t\t\tev.preventDefault();\n" +
					"\t\t\t\tvar workerId = ui.item.value;\n" +
					"\t\t\t\tif (workerId) {\n" +
					"\t\t\t\t\tvar form = $(this).parents(\"form\");\n" +
					"\t\t\t\t\tform.find(\"#WorkerId\").val(workerId);\n" +
					"\t\t\t\t\tform.find(\"#new-internship-worker\").val(ui.item.label);\n" +
					"\t\t\t\t    var professionIdHidden = form.find(\"#ProfessionId\");\n" +
					"\t\t\t\t\tprofessionIdHidden.val(null);\n" +
					"\t\t\t\t\t$.post('");
				// With professions, any old profession combobox is destroyed and rebuilt. The
				// first profession is preselected, and search then close refreshes the list
				// without leaving it open. With none, the else branch below runs.
				output.Write(Url.Action("GetWorkerProfessions"));
				output.Write(
					"', { workerId: workerId }, function (professions) {\n" +
					"\t\t\t\t\t\tvar professionTextEdit = form.find('#new-internship-profession');\n" +
					"\t\t\t\t\t\tif (professions && professions.length) {\n" +
					"\t\t\t\t\t\t    if (professionTextEdit.data().combobox !== undefined) {\n" +
					"\t\t\t\t\t\t        professionTextEdit.data().combobox.destroy();\n" +
					"\t\t\t\t\t\t    }\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.combobox({ source: professions });\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.bind('autocompleteselect', function (ev, ui) {\n" +
					"\t\t\t\t\t\t\t\tev.preventDefault();\n" +
					"\t\t\t\t\t\t\t\tui.item.value && professionIdHidden.val(ui.item.value);\n" +
					"\t\t\t\t\t\t\t\tui.item.label && professionTextEdit.val(ui.item.label);\n" +
					"\t\t\t\t\t\t\t});\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.bind('autocompletefocus', function (ev, ui) {\n" +
					"\t\t\t\t\t\t\t\tev.preventDefault();\n" +
					"\t\t\t\t\t\t\t});\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.on('input', function (ev, ui) {\n" +
					"\t\t\t\t\t\t\t\tprofessionIdHidden.val(null);\n" +
					"\t\t\t\t\t\t\t});\n" +
					"\t\t\t\t\t\t\t// selecting 1-st option\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.val(professions[0].label);\n" +
					"\t\t\t\t\t\t\tprofessionIdHidden.val(professions[0].value);\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.autocomplete(\"search\");\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.autocomplete(\"close\");\n" +
					"\t\t\t\t\t\t} else {\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.val('");
				// Encoded because the localized text is placed inside a single-quoted JavaScript
				// string, where a quote or newline would break the script.
				output.Write(HttpUtility.JavaScriptStringEncode(InternshipStrings.WorkerHasntGotAnyProfession));
				// Besides showing the no-profession text, picking a worker who is already the
				// mentor clears the mentor. Typing in the worker box clears WorkerId, so only a
				// picked value is posted.
				output.Write(
					"');\n" +
					"\t\t\t\t\t\t\tprofessionTextEdit.combobox(\"destroy\");\n" +
					"\t\t\t\t\t\t}\n" +
					"\t\t\t\t\t});\n" +
					"\n" +
					"\t\t\t\t\t// Worker can't be his own mentor.\n" +
					"\t\t\t\t\tif (workerId == form.find(\"#MentorId\").val()) {\n" +
					"\t\t\t\t\t\tform.find(\"#MentorId\").val(null);\n" +
					"\t\t\t\t\t\tform.find('#new-internship-mentor').val(\"\");\n" +
					"\t\t\t\t\t}\n" +
					"\t\t\t\t}\n" +
					"\t\t\t});\n" +
					"\t\t\tworkerTextEdit.on('input', function (ev, ui) {\n" +
					"\t\t\t\t$(this).parents(\"form\").find(\"#WorkerId\").val(null);\n" +
					"\t\t\t});\n" +
					"\n" +
					"\t\t\tvar mentorTextEdit = dialog.find('#new-internship-mentor');\n" +
					"\t\t\tmentorTextEdit.combobox({\n" +
					"\t\t\t\tsource: function (request, response) {\n" +
					"\t\t\t\t\t$.post(\n" +
					"\t\t\t\t\t\t'");
				// Mentor lookup sends the current WorkerId as exceptIds, so the chosen worker is
				// left out of mentor suggestions. This is the other half of the
				// worker-can't-mentor rule above.
				output.Write(Url.Action("LookupWorker"));
				output.Write(
					"',\n" +
					"\t\t\t\t\t\t{ filter: request.term, exceptIds: mentorTextEdit.parents(\"form\").find(\"#WorkerId\").val() },\n" +
					"\t\t\t\t\t\tresponse);\n" +
					"\t\t\t\t}\n" +
					"\t\t\t});\n" +
					"\t\t\tmentorTextEdit.bind('autocompleteselect', function (ev, ui) {\n" +
					"\t\t\t\tev.preventDefault();\n" +
					"\t\t\t\t$(this).parents(\"form\").find(\"#MentorId\").val(ui.item.value);\n" +
					"\t\t\t\t$(this).parents(\"form\").find(\"#new-internship-mentor\").val(ui.item.label);\n" +
					"\t\t\t});\n" +
					"\t\t\tmentorTextEdit.on('input', function (ev, ui) {\n" +
					"\t\t\t\t$(this).parents(\"form\").find(\"#MentorId\").val(null);\n" +
					"\t\t\t});\n" +
					"\n" +
					"            var instructorTextEdit = dialog.find('#new-internship-instructors');\n" +
					"\n" +
					"            instructorTextEdit.multiselect({\n" +
					"                url: '");
				// createOnEnter false means only looked-up instructors can be added; Enter does
				// not turn typed text into a new entry.
				output.Write(Url.Action("LookupInstructor"));
				output.Write(
					"',\n" +
					"                separator: ';',\n" +
					"                createOnEnter: false\n" +
					"\t\t\t});\n" +
					"\n" +
					"\t\t\t// Handling keyboard 'Up' and 'Down' buttons to prevent inserting Id on text box\n" +
					"\t\t\t$.each([workerTextEdit, mentorTextEdit, instructorTextEdit], function (index, value) {\n" +
					"\t\t\t\tvalue.bind('autocompletefocus', function (ev, ui) {\n" +
					"\t\t\t\t\tev.preventDefault();\n" +
					"\t\t\t\t});\n" +
					"\t\t\t});\n" +
					"\t\t}\n" +
					"    </script>\n\n");
			}
			// Written after the form is closed, outside the using block.
			output.Write("\t");
		}
	}
}
