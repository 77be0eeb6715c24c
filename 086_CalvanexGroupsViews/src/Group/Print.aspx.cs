/*
 * Renders a printable list of groups inside a popup master page. The server writes a localized
 * table header and a print button, then embeds the model's group data in a script that fills the
 * table body in the browser. FrameworkInitialize registers four content templates. At render time
 * RenderBody emits the table with id print-table, and RenderScript writes the data and the
 * row-building script that looks up that id. The header order in RenderBody must match the cell
 * order in FillTableScript, or values land under the wrong headings.
 */
using System;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Groups.ViewModels;
using DomainGroupTexts = Calvanex.I18N.Domain.Group;
using EmployeeTexts = Calvanex.I18N.Domain.Employee;
using GroupTexts = Calvanex.I18N.Calvanex.Group;

namespace Calvanex.Groups.Views.Group
{
    public class PrintPage : CalvanexViewPage<GroupPrintViewModel>
    {
        /// <summary>
        /// Page-specific CSS is added to the Calvanex_Css placeholder as a fixed literal. The print
        /// media rule hides the button so it does not appear on paper.
        /// </summary>
        private const string Styles =
            "\n    <style type=\"text/css\">\n" +
            "        * {\n            font-family: Arial;\n            font-weight: normal;\n        }\n\n" +
            "        body {\n            padding: 20px 10px;\n        }\n\n" +
            "        table {\n            width: 100%;\n            border-collapse: collapse;\n            border: solid 1px black;\n" +
            "            border-bottom: 0;\n            border-right: 0;\n            margin: 10px 0;\n        }\n\n" +
            "            table tr {\n                border-bottom: solid 1px black;\n            }\n\n" +
            "                table tr th,\n                table tr td {\n                    border-right: solid 1px black;\n" +
            "                    padding: 3px;\n                }\n\n" +
            "        .separated-line {\n            margin: 20px 0;\n        }\n\n" +
            "        @media print {\n            button {\n                display: none;\n            }\n        }\n" +
            "    </style>\n";

        /// <summary>
        /// This is the tail of the inline script, written right after the model text. Its leading
        /// semicolon ends the var model statement, and its last lines close the ready handler and
        /// the script tag opened in RenderScript. Each ProfilesList is split on '#' and rejoined,
        /// so "A#B" shows as "A, B". The first cell is index + 1, so rows are numbered from 1 under
        /// the № heading.
        /// </summary>
        private const string FillTableScript =
            ";\n            var printTable = $('#print-table');\n\n" +
            "            model.rows.forEach(function (elem, index) {\n" +
            "                var profiles = elem.ProfilesList.split('#').join(', ');\n\n" +
            "                printTable.append($('<tr />')\n" +
            "                    .append($('<td />')\n                        .text(index + 1))\n" +
            "                    .append($('<td />')\n                        .text(elem.Name))\n" +
            "                    .append($('<td />')\n                        .text(profiles))\n" +
            "                    .append($('<td />')\n                        .text(elem.ExamSettingsName))\n" +
            "                    .append($('<td />')\n                        .text(elem.ExamBeginDate))\n" +
            "                    .append($('<td />')\n                        .text(elem.ExamEndDate))\n" +
            "                    .append($('<td />')\n                        .text(elem.Description))\n" +
            "                    .append($('<td />')\n                        .text(elem.DurationOfExam)));\n" +
            "            });\n        });\n    </script>\n";

        public PrintPage()
        {
            AppRelativeVirtualPath = "~/Views/Group/Print.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            MasterPageFile = "/Views/Shared/Popup.master";
            InitializeCulture();

            // Each name must match a content placeholder ID in Popup.master. Head, body and script
            // content are produced through render delegates, while the CSS is a literal control.
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHead)));
            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(container => container.Controls.Add(new LiteralControl(Styles))));
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderBody)));
            AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderScript)));

            // This turns on ASP.NET request validation, so form, query string and cookie values
            // are checked when they are read.
            Request.ValidateInput();
        }

        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            Page.Title = GroupTexts.Groups;
        }

        private void RenderBody(HtmlTextWriter writer, Control container)
        {
            // These seven localized headings follow the № column, giving eight columns in all.
            // That matches the eight cells each script row appends.
            string[] headers =
            {
                DomainGroupTexts.Name,
                GroupTexts.Profiles,
                GroupTexts.ExamSettings,
                GroupTexts.DateBegin,
                GroupTexts.DateEnd,
                DomainGroupTexts.Description,
                DomainGroupTexts.DurationOfExamShort
            };

            writer.Write("\n    <table id=\"print-table\">\n        <thead>\n            <tr>\n                <th>№</th>");
            foreach (var header in headers)
            {
                writer.Write("\n                <th>");
                writer.Write(header);
                writer.Write("</th>");
            }
            writer.Write("\n            </tr>\n        </thead>\n    </table>\n\n");

            writer.Write("    <div class=\"separated-line\">\n        <button onclick=\"window.print()\">");
            writer.Write(EmployeeTexts.Print);
            writer.Write("</button>\n    </div>\n\n");
        }

        private void RenderScript(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    <script type=\"text/javascript\">\n        $(function () {\n            var model = ");
            // Model.Groups is written straight into the script as a JavaScript expression, and the
            // script then reads its rows property. Replacing "</" with "<\/" keeps a "</script>"
            // inside the data from ending the script block early.
            writer.Write(Convert.ToString(Model.Groups).Replace("</", "<\\/"));
            writer.Write(FillTableScript);
        }
    }
}
