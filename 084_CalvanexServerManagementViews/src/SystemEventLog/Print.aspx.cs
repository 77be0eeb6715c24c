/*
 * Renders a printable table of system events inside the popup master page. Three registered
 * templates set the title, inject fixed print CSS and write the body. The body walks
 * Model.PrintColumns once for the header row and again for each event in Model.SystemEvents.
 * Header and data cells line up only because both switch statements recognize the same column keys
 * in the same order. Every value is HTML-encoded, and a print button calling window.print is
 * hidden by the @media print rule so it does not appear on paper.
 */
#pragma warning disable 1591

using System;
using System.Web;
using System.Web.UI;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.NonPersisted;
using EventLogStrings = Calvanex.Domain.Catalogue.I18N.SystemEventLog;

namespace Calvanex.ServerManagement.Views.SystemEventLog {
    
    
    /// <summary>
    ///Print
    ///</summary>
    public partial class PrintPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.SystemEventLogPrintViewModel>, System.Web.SessionState.IRequiresSessionState {

        /// <summary>
        /// Closing tag plus the newline and indentation written after each header cell; CellEnd
        /// plays the same role for data cells.
        /// </summary>
        private const string HeaderCellEnd = "</th>\n                    ";

        private const string CellEnd = "</td>\n                    ";

        /// <summary>
        /// The table omits its own right and bottom borders, and each row adds a bottom border
        /// while each cell adds a right border. With border-collapse, every grid line is drawn
        /// exactly once.
        /// </summary>
        private const string PrintStyles =
            "\n    <style type=\"text/css\">\n        * {\n            font-family: Arial;\n            font-weight: normal;\n        }\n\n" +
            "        body {\n            padding: 20px 10px;\n        }\n\n" +
            "        table {\n            width: 100%;\n            border-collapse: collapse;\n            border: solid 1px black;\n            border-bottom: 0;\n            border-right: 0;\n            margin: 10px 0;\n        }\n\n" +
            "            table tr {\n                border-bottom: solid 1px black;\n            }\n\n" +
            "                table tr th,\n                table tr td {\n                    border-right: solid 1px black;\n                    padding: 3px;\n                }\n\n" +
            "        .separated-line {\n            margin: 20px 0;\n        }\n\n" +
            "        @media print {\n            button {\n                display: none;\n            }\n        }\n    </style>\n";

        public PrintPage() {
            base.AppRelativeVirtualPath = "~/Views/SystemEventLog/Print.aspx";
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.BuildControlTree();
            // Turns on request validation, which then runs lazily when form, query or cookie
            // values are first read.
            base.Request.ValidateInput();
        }

        private void BuildControlTree() {
            this.MasterPageFile = "/Views/Shared/Popup.master";
            this.InitializeCulture();
            IParserAccessor parser = this;
            base.AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(this.BuildHead));
            parser.AddParsedSubObject(new LiteralControl("\n\n\n"));
            // The CSS is fixed text, so it is added once as a literal control rather than through
            // a render delegate.
            base.AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(BuildCss));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(this.BuildBody));
        }

        private void BuildHead(Control container) {
            container.SetRenderMethodDelegate(this.RenderHead);
        }

        private void RenderHead(HtmlTextWriter output, Control container) {
            output.Write("\n    ");
            this.Page.Title = EventLogStrings.SystemEventLogTitle;
        }

        private static void BuildCss(Control container) {
            ((IParserAccessor)container).AddParsedSubObject(new LiteralControl(PrintStyles));
        }

        private void BuildBody(Control container) {
            container.SetRenderMethodDelegate(this.RenderBody);
        }

        private void RenderBody(HtmlTextWriter output, Control container) {
            output.Write("\n\n    <table>\n        <thead>\n            <tr>\n                ");
            // PrintColumns sets both which columns appear and their order, left to right.
            foreach (string column in base.Model.PrintColumns) {
                RenderHeaderCell(output, column);
            }
            output.Write("</tr>\n        </thead>\n        ");

            // Each event becomes one row whose cells follow the same PrintColumns order as the
            // header.
            foreach (SystemEvent systemEvent in base.Model.SystemEvents) {
                output.Write("<tr>\n                ");
                foreach (string column in base.Model.PrintColumns) {
                    RenderCell(output, systemEvent, column);
                }
                output.Write("</tr>\n        ");
            }

            output.Write("</table>\n\n    <div class=\"separated-line\">\n        <button onclick=\"window.print()\">");
            output.Write(global::Calvanex.I18N.Domain.Employee.Print);
            output.Write("</button>\n    </div>\n\n");
        }

        /// <summary>
        /// Maps a column key to its localized header text. The keys are case-sensitive and must
        /// match those in RenderCell.
        /// </summary>
        private static void RenderHeaderCell(HtmlTextWriter output, string column) {
            string header;
            switch (column) {
                case "id":
                    header = EventLogStrings.Id;
                    break;
                case "name":
                    header = EventLogStrings.EventName;
                    break;
                case "eventType":
                    header = EventLogStrings.EventType;
                    break;
                case "login":
                    header = EventLogStrings.Login;
                    break;
                case "nodeName":
                    header = EventLogStrings.SystemNode;
                    break;
                case "ipaddress":
                    header = EventLogStrings.IpAddress;
                    break;
                case "date":
                    header = EventLogStrings.Date;
                    break;
                case "time":
                    header = EventLogStrings.Time;
                    break;
                // An unknown key writes no header cell, and RenderCell likewise writes no data
                // cell for it. That column is dropped from every row and the table stays aligned.
                // For example, keys "id", "foo", "date" produce two columns.
                default:
                    return;
            }

            // Only the date column gets a fixed 100px width.
            output.Write(column == "date" ? "<th style=\"width: 100px;\">" : "<th>");
            output.Write(header);
            output.Write(HeaderCellEnd);
        }

        /// <summary>
        /// Writes the data cell for one event and column. Unknown keys fall through the switch and
        /// write nothing.
        /// </summary>
        private static void RenderCell(HtmlTextWriter output, SystemEvent systemEvent, string column) {
            switch (column) {
                case "id":
                    WriteCell(output, systemEvent.Id);
                    break;
                case "name":
                    RenderNameCell(output, systemEvent);
                    break;
                case "eventType":
                    WriteCell(output, systemEvent.GetEventTypeName());
                    break;
                case "login":
                    WriteCell(output, systemEvent.GetSystemUserLogin());
                    break;
                case "nodeName":
                    WriteCell(output, systemEvent.GetNodeName(global::Calvanex.I18N.Calvanex.Splash.DefaultNodeTitle));
                    break;
                case "ipaddress":
                    WriteCell(output, systemEvent.GetIpAddress());
                    break;
                case "date":
                    // Date and time come from the same TimeStamp, split into two columns. HH gives
                    // a 24-hour clock, so 2:05:09 PM prints as 14:05:09. The ':' in a custom
                    // pattern stands for the current culture's time separator.
                    WriteCell(output, systemEvent.TimeStamp.ToString("yyyy-MM-dd"));
                    break;
                case "time":
                    WriteCell(output, systemEvent.TimeStamp.ToString("HH:mm:ss"));
                    break;
            }
        }

        /// <summary>
        /// All plain cells pass through here, so values such as the Id are HTML-encoded before
        /// being written.
        /// </summary>
        private static void WriteCell(HtmlTextWriter output, object value) {
            output.Write("<td>");
            output.Write(HttpUtility.HtmlEncode(value));
            output.Write(CellEnd);
        }

        /// <summary>
        /// The name cell stacks the event type name above the event's name text inside one wrapping
        /// div.
        /// </summary>
        private static void RenderNameCell(HtmlTextWriter output, SystemEvent systemEvent) {
            output.Write("<td>\n                            <div>\n                                <span>");
            output.Write(HttpUtility.HtmlEncode(systemEvent.GetEventTypeName()));
            output.Write("</span>\n                                ");
            // Protocol and archive changes get a single pre-wrap block, so their spaces and line
            // breaks are kept. The whole name is encoded as one piece.
            if (HasPreformattedName(systemEvent)) {
                output.Write("<div style=\"white-space: pre-wrap\">");
                output.Write(HttpUtility.HtmlEncode(systemEvent.Name));
                output.Write("</div>\n                                ");
            } else {
                // Other names are split on the "#***#" delimiter into one div per part, and empty
                // parts are removed. For example, "a#***#b#***#" yields the two parts "a" and "b",
                // and a name with no delimiter yields one div.
                foreach (string part in systemEvent.Name.Split(new[] { "#***#" }, StringSplitOptions.RemoveEmptyEntries)) {
                    output.Write("<div>");
                    output.Write(HttpUtility.HtmlEncode(part));
                    output.Write("</div>\n                                    ");
                }
            }
            output.Write("</div>\n                        </td>\n                    ");
        }

        /// <summary>
        /// Protocol and archive changes keep their names whole, with their line breaks.
        /// </summary>
        private static bool HasPreformattedName(SystemEvent systemEvent) {
            return systemEvent.Type == SystemEventType.ProtocolChange || systemEvent.Type == SystemEventType.ArchiveChange;
        }
    }
}
#pragma warning restore 1591
