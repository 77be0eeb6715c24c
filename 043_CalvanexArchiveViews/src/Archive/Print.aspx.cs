/*
 * Builds a printable protocol for one test attempt inside the popup master page.
 * FrameworkInitialize registers three content templates: one that sets the page title, one that
 * injects the fixed style block, and one drawn by RenderBody. RenderBody and its helpers write
 * only localized labels and a Knockout markup skeleton; no attempt data is written on the server.
 * WriteScript runs last and emits a script that posts to GetProtocolV2 for Model.AttemptId and
 * binds the JSON reply, so every data-bind field stays empty until that reply arrives. The
 * JavaScript helpers that the bindings and the print button call (getAppointments, changeWidth,
 * printPage) are defined only in that script.
 */
using System;
using System.Web.UI;
using Calvanex.Core.Mvc;
using ArchiveStrings = Calvanex.I18N.Calvanex.Archive;
using AttemptStrings = Calvanex.I18N.Domain.Attempt;

namespace Calvanex.Archive.Views.Archive
{
    /// <summary>
    /// The model is used only for its AttemptId, which WriteScript puts into the protocol URL;
    /// every other value comes from the JSON that the script loads.
    /// </summary>
    public class PrintPage : CalvanexViewPage<ViewModels.ArchiveResultsViewModel>
    {
        private const string PopupMasterPage = "/Views/Shared/Popup.master";
        /// <summary>
        /// The two widths are passed into the changeWidth script, which swaps the first "550px" in
        /// an image's markup for "300px". A string pattern in JavaScript's replace only changes its
        /// first match, so any later widths are kept.
        /// </summary>
        private const string ScreenImageWidth = "550px";
        private const string PrintImageWidth = "300px";
        /// <summary>
        /// The value begins with a space because WriteField appends it directly after "&lt;div"; an
        /// empty string gives a bare div.
        /// </summary>
        private const string BoldStyle = " style=\"font-weight: bold;\"";

        /// <summary>
        /// The print media rule hides every button, so the Print button does not appear on paper.
        /// Tables draw only a top and left border and cells only a right and bottom border, so each
        /// grid line is drawn once.
        /// </summary>
        private const string Styles =
            "\n    <style type=\"text/css\">\n        * {\n            font-family: Arial;\n        }\n\n" +
            "        table * {\n            font-weight: normal;\n        }\n\n" +
            "        body {\n            padding: 20px 10px;\n        }\n\n" +
            "        table {\n            border-collapse: collapse;\n            border: solid 1px black;\n            border-bottom: 0;\n            border-right: 0;\n            margin: 10px 0;\n        }\n\n" +
            "        table tr th,\n        table tr td {\n            border-right: solid 1px black;\n            border-bottom: solid 1px black;\n            padding: 3px;\n        }\n\n" +
            "        .separated-line {\n            margin: 20px 0;\n        }\n\n" +
            "        .full-table-width {\n            white-space: break-spaces;\n        }\n\n" +
            "        .full-table-width table {\n            width: 100%;\n        }\n\n" +
            "        @media print {\n            button {\n                display: none;\n            }\n        }\n    </style>\n";

        /// <summary>
        /// The content-template keys are matched to ContentPlaceHolder IDs in the master page.
        /// MasterPageFile is set here because ASP.NET accepts it only before PreInit has finished.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = PopupMasterPage;
            InitializeCulture();
            // SetRenderMethodDelegate makes the container render by calling RenderHead instead of
            // its child controls; the body template is wired the same way.
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHead)));
            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(container => container.Controls.Add(new LiteralControl(Styles))));
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderBody)));
            // ValidateInput marks the request collections for validation when they are read, so
            // markup-like input then raises HttpRequestValidationException.
            Request.ValidateInput();
        }

        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            // The head placeholder gets only whitespace; its real effect is setting the page title
            // as a side effect.
            Page.Title = ArchiveStrings.ArchivePageTitle;
        }

        private void RenderBody(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    <h1 data-bind=\"text: EmployeeFullName\"></h1>");
            WriteField(writer, ArchiveStrings.Company, "Company", string.Empty);
            // The binding is a JavaScript expression, not a property name: it passes Job to
            // getAppointments, which WriteScript defines.
            WriteField(writer, ArchiveStrings.Appointment, "getAppointments(Job)", string.Empty);
            WriteField(writer, ArchiveStrings.MaterialFullName, "MaterialFullName", string.Empty);
            WriteField(writer, ArchiveStrings.KnowledgeControlReason, "KnowledgeControlReason", string.Empty);
            WriteField(writer, ArchiveStrings.TestStartTime, "StartTime", string.Empty);
            WriteField(writer, ArchiveStrings.TestFinishTime, "FinishTime", string.Empty);
            WriteField(writer, ArchiveStrings.TicketNumber, "Ticket", string.Empty);

            // The "№" header sits over the row Number cell. With the three localized headers it
            // gives four columns, matching the four cells in each row from WriteResultRows.
            writer.Write("\n\n    <table>\n        <thead>\n            <tr>\n                <th>№</th>");
            foreach (var header in new[] { AttemptStrings.Question, AttemptStrings.Answer, AttemptStrings.AnswerCorrect })
            {
                writer.Write("\n                <th>" + header + "</th>");
            }
            writer.Write("\n            </tr>\n        </thead>");
            WriteResultRows(writer);
            writer.Write("\n    </table>");

            // This containerless Knockout block drops both error counts when the protocol is a
            // questionnaire.
            writer.Write("\n\n    <!-- ko if: !IsQuestionnaire -->");
            WriteField(writer, ArchiveStrings.MaxErrorsCount, "MaxErrorsCount", BoldStyle);
            WriteField(writer, ArchiveStrings.ErrorsCount, "ErrorsCount", BoldStyle);
            writer.Write("\n    <!-- /ko -->");

            WriteSummary(writer);
            WriteScript(writer);
        }

        /// <summary>
        /// The label is written unencoded, and binding goes straight into "text: …", so any
        /// Knockout expression works there, as getAppointments(Job) shows.
        /// </summary>
        private static void WriteField(HtmlTextWriter writer, string label, string binding, string attributes)
        {
            writer.Write("\n    <div" + attributes + ">\n        <span>" + label + ":</span>\n        <span data-bind=\"text: " + binding + "\"></span>\n    </div>");
        }

        /// <summary>
        /// Writes a tbody that Knockout repeats for each element of TestResults.rows. The result
        /// cell is chosen per row: answered questionnaire gives ResultReceived, answered test gives
        /// CorrectAnswer or IncorrectAnswer from Correct, and unanswered gives NotAnswered. The
        /// localized strings are written between the markup pieces, so the order of the writes must
        /// match the nesting of the ko comments.
        /// </summary>
        private static void WriteResultRows(HtmlTextWriter writer)
        {
            writer.Write(
                "\n        <tbody data-bind=\"foreach: TestResults.rows\">\n            <tr>\n" +
                "                <td data-bind=\"html: Number\"></td>\n" +
                "                <td>\n                    <div data-bind=\"html: Question\"></div>\n" +
                "                  <!--ko if: $data.QuestionMainImg-->\n" +
                "                    <div data-bind=\"html: changeWidth(QuestionMainImg)\"></div>\n" +
                "                  <!-- /ko -->\n                </td>\n" +
                "                <td class=\"full-table-width\" data-bind=\"html: Answer\"></td>\n" +
                "                <td>\n                    <!-- ko if: IsAnswered -->\n" +
                "                        <!-- ko if: IsQuestionnaire -->\n\t                    ");
            writer.Write(AttemptStrings.ResultReceived);
            writer.Write(
                "\n\t                    <!-- /ko -->\n\t                    <!-- ko ifnot: IsQuestionnaire -->\n" +
                "                            <!-- ko if: Correct -->\n                            ");
            writer.Write(AttemptStrings.CorrectAnswer);
            writer.Write("\n                            <!-- /ko -->\n                            <!-- ko ifnot: Correct -->\n                            ");
            writer.Write(AttemptStrings.IncorrectAnswer);
            writer.Write(
                "\n                            <!-- /ko -->\n                        <!-- /ko -->\n                    <!-- /ko -->\n\n" +
                "                    <!-- ko ifnot: IsAnswered -->\n                    ");
            writer.Write(AttemptStrings.NotAnswered);
            writer.Write("\n                    <!-- /ko -->\n                    \n                </td>\n            </tr>\n        </tbody>");
        }

        /// <summary>
        /// Writes the pass or fail line, the no-violations line, two signature lines with blank
        /// underlines, and the Print button that calls printPage from WriteScript.
        /// </summary>
        private static void WriteSummary(HtmlTextWriter writer)
        {
            writer.Write("\n\n    <div>\n        <span>" + ArchiveStrings.TestResult + ":</span>");
            writer.Write("\n        <!-- ko if: Passed -->\n        <span>" + ArchiveStrings.Passed + "</span>\n        <!-- /ko -->");
            writer.Write("\n\n        <!-- ko ifnot: Passed -->\n        <span>" + ArchiveStrings.NotPassed + "</span>\n        <!-- /ko -->\n    </div>");
            writer.Write("\n    <div class=\"separated-line\">" + ArchiveStrings.WithoutViolations + "</div>");
            writer.Write(
                "\n    <div class=\"separated-line\">\n        <span>" + ArchiveStrings.ResponsibleFullName + ",</span>" +
                "\n        <span>__________________</span>" +
                "\n        <span>/</span><span data-bind=\"text: ResponsibleFullName\"></span><span>/</span>\n    </div>");
            writer.Write(
                "\n    <div class=\"separated-line\">\n        <span>" + ArchiveStrings.EmployeeFullName + "</span>" +
                "\n        <span>__________________</span>" +
                "\n        <span>/</span><span data-bind=\"text: EmployeeFullName\"></span><span>/</span>\n    </div>");
            writer.Write("\n\n    <div class=\"separated-line\">\n        <button onclick=\"printPage()\">" + ArchiveStrings.PrintBtn + "</button>\n    </div>");
        }

        /// <summary>
        /// Url.Action builds the route with attemptId as a route value. The $.post call asks for a
        /// 'json' reply, and ko.applyBindings runs only in its success callback, so a failed
        /// request leaves the page showing labels only.
        /// </summary>
        private void WriteScript(HtmlTextWriter writer)
        {
            var protocolUrl = Url.Action("GetProtocolV2", new { attemptId = Model.AttemptId });

            writer.Write("\n\n    <script type=\"text/javascript\">\n        $.post('" + protocolUrl + "', function(json) {\n");
            // An empty or missing ResponsibleFullName is replaced by an underline, so the
            // responsible signature line still prints a blank to fill in by hand.
            writer.Write(
                "            json.ResponsibleFullName = json.ResponsibleFullName || '__________________________________';\n" +
                "            ko.applyBindings(json);\n        }, 'json');\n\n");
            // getAppointments wraps its value with jQuery and joins the innerText of each
            // top-level element, so any markup in Job is reduced to its text.
            writer.Write(
                "        function getAppointments(appointments) {\n            var jqAppointments = $(appointments);\n\n" +
                "            var result = \"\";\n            for (var i = 0; i < jqAppointments.length; i++) {\n" +
                "                result += jqAppointments[i].innerText;\n            }\n\n            return result;\n        }\n\n");
            // changeWidth returns falsy values unchanged, so rows without an image pass through.
            writer.Write(
                "        function changeWidth(img) {\n            if (img) {\n" +
                "                return img.replace('" + ScreenImageWidth + "', '" + PrintImageWidth + "');\n" +
                "            }\n\n            return img;\n        }\n\n");
            // printPage scrolls to the top before window.print().
            writer.Write(
                "        function printPage() {\n            window.scrollTo(0, 0);\n            window.print();\n        }\n\n" +
                "    </script>\n");
        }
    }
}
