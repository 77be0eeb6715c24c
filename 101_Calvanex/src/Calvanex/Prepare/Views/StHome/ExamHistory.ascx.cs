/*
 * Renders the learner's exam history screen as a single block of CSS, HTML and inline script: a
 * filter panel, a server-paged results table, four modal pickers for courses and profiles, and a
 * Knockout view model that links them. Every filter control binds into one shared searchData
 * object. Course and profile choices reach searchData through the picker dialogs that
 * SetOlimpdialog configures, and those dialogs also update the badge counters. Search and Clear
 * hand searchData to the table's own view model, which reloads rows from FetchEmployeeHistory.
 * Mass printing posts the checked non-profile attempt ids, receives a file name and then navigates
 * to the download action. The script runs on document ready and expects the table and picker
 * markup, written earlier in the same render, to be in the page.
 */
namespace Calvanex.Prepare.Views.StHome
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;
    using Prepare.ViewModels;

    /// <summary>
    /// Элемент управления страницы истории попыток слушателя
    /// </summary>
    public class ExamHistoryUserControl : CalvanexViewUserControl<StHomeIndexViewModel>
    {
        /// <summary>
        /// Stylesheet written at the top of every render; as a constant, the same text goes out on
        /// each request. Below 1200px width the filter panel and the results stack vertically. At
        /// 1200px and wider, #exam-history-block becomes a flex row, #history-content takes the
        /// remaining width, and the filter panel shrinks to at most 300px. The checkbox rules make
        /// the native input invisible but still clickable on top, and draw the box through the
        /// label's :before image, which changes when the input is checked.
        /// </summary>
        private const string Styles =
            "<style>\n" +
            "    #exam-history {\n" +
            "        font-size: 13px;\n" +
            "    }\n\n" +
            "    .ellipse {\n" +
            "        width: 22px;\n" +
            "        height: 22px;\n" +
            "        background-color: #2d89dc;\n" +
            "        border-radius: 50%;\n" +
            "        margin-left: 10px;\n" +
            "    }\n\n" +
            "    .count-selected-items {\n" +
            "        display: inline-block;\n" +
            "        width: 100%;\n" +
            "        height: 100%;\n" +
            "        text-align: center;\n" +
            "        vertical-align: text-top;\n" +
            "        color: #fff;\n" +
            "    }\n\n" +
            "    table > .calvanex-modern-combobox {\n" +
            "        border-collapse: separate !important;\n" +
            "        border: solid #90a4ae 1px !important;\n" +
            "        border-radius: 6px !important;\n" +
            "    }\n\n" +
            "    .empty-border {\n" +
            "        border: 0px !important;\n" +
            "    }\n\n" +
            "    .icon-block {\n" +
            "        display: flex;\n" +
            "        align-items: center;\n" +
            "        width: fit-content;\n" +
            "        cursor: pointer;\n" +
            "    }\n\n" +
            "    .periods {\n" +
            "        display: flex;\n" +
            "        margin-top: 10px;\n" +
            "    }\n\n" +
            "    .period {\n" +
            "        border: 1px solid;\n" +
            "        color: #339beb;\n" +
            "        font-family: Roboto;\n" +
            "        font-size: 12px;\n" +
            "        font-weight: normal;\n" +
            "        font-stretch: normal;\n" +
            "        font-style: normal;\n" +
            "        line-height: 1.33;\n" +
            "        letter-spacing: 0.12px;\n" +
            "        padding: 5px 10px 5px 10px;\n" +
            "        border-radius: 20px;\n" +
            "        margin-right: 6px;\n" +
            "        cursor: pointer;\n" +
            "    }\n\n" +
            "    .selected-period {\n" +
            "        background-color: #339beb;\n" +
            "        color: #fff;\n" +
            "    }\n\n" +
            "    .date-filter {\n" +
            "        display: flex;\n" +
            "        flex-direction: column;\n" +
            "        align-items: flex-start;\n" +
            "    }\n\n" +
            "    .date-input {\n" +
            "        width: 110px;\n" +
            "        height: 36px;\n" +
            "        margin: 4px 0 0;\n" +
            "        padding: 9px 0px 9px 16px;\n" +
            "        border-radius: 6px;\n" +
            "        border: solid 1px #90a4ae;\n" +
            "        background-color: #fff;\n" +
            "        margin-right: 20px;\n" +
            "    }\n\n" +
            "    .filter-block {\n" +
            "        margin-bottom: 20px;\n" +
            "    }\n\n" +
            "    .filter-block > div {\n" +
            "        margin-top: 4px;\n" +
            "    }\n\n" +
            "    .history-dialog > .calvanex-dialog-buttonpane {\n" +
            "        margin: 20px 0 20px 20px;\n" +
            "        border: 0px;\n" +
            "    }\n\n" +
            "    .filter-btn {\n" +
            "        width: 110px !important;\n" +
            "        height: 36px !important;\n" +
            "        margin: 0 20px 0 0 !important;\n" +
            "        font-family: Roboto;\n" +
            "        font-size: 12px;\n" +
            "        font-weight: normal;\n" +
            "        font-stretch: normal;\n" +
            "        font-style: normal;\n" +
            "        line-height: 1.67;\n" +
            "        letter-spacing: 0.24px;\n" +
            "        text-transform: uppercase;\n" +
            "        padding: 7px 0;\n" +
            "    }\n\n" +
            "    .filter-btn-apply:hover {\n" +
            "        color: #ffffff !important;\n" +
            "        background-color: #339beb !important;\n" +
            "    }\n\n" +
            "    .filter-btn-apply {\n" +
            "        background-color: #2d89dc;\n" +
            "        color: #fff;\n" +
            "    }\n\n" +
            "    .filter-btn-clear {\n" +
            "        background-color: #fff;\n" +
            "        border: solid 1px #2d89dc;\n" +
            "        color: #2d89dc !important;\n" +
            "    }\n\n" +
            "    .filter-settings {\n" +
            "        margin-bottom: 30px\n" +
            "    }\n\n" +
            "    .filter-content {\n" +
            "        width: 100%;\n" +
            "        padding: 20px;\n" +
            "        border-radius: 10px;\n" +
            "        box-shadow: 2px 2px 5px 0 rgba(0, 0, 0, 0.05);\n" +
            "        border: solid 1px rgba(144, 164, 174, 0.1);\n" +
            "        margin-top: 20px;\n" +
            "        margin-right: 20px;\n" +
            "        height: fit-content;\n" +
            "    }\n\n" +
            "    .filter-title {\n" +
            "        font-size: 22px;\n" +
            "        margin-bottom: 15px;\n" +
            "    }\n\n" +
            "    .history-content {\n" +
            "        width: 100%;\n" +
            "        margin: 20px 135px 20px 20px;\n" +
            "        padding: 17px 0 20px;\n" +
            "        border-radius: 6px;\n" +
            "        -webkit-filter: blur(5px);\n" +
            "        filter: blur(5px);\n" +
            "        box-shadow: 2px 2px 5px 0 rgba(0, 0, 0, 0.05);\n" +
            "        border: solid 1px rgba(144, 164, 174, 0.1);\n" +
            "    }\n\n" +
            "    .table .history-body {\n" +
            "        background-color: #fff;\n" +
            "        border: solid 1px rgba(144, 164, 174, 0.1);\n" +
            "        box-shadow: 2px 2px 5px 0 rgba(0, 0, 0, 0.05);\n" +
            "    }\n\n" +
            "    .table .history-body table thead th {\n" +
            "        background-color: #fff;\n" +
            "        border-top: 0;\n" +
            "        border: solid 1.5px #ececec;\n" +
            "        border-left-width: 0px;\n" +
            "        border-top-width: 0px;\n" +
            "        border-right-width: 0px;\n" +
            "        font-family: Roboto;\n" +
            "        font-size: 13px;\n" +
            "        font-weight: 500;\n" +
            "        font-stretch: normal;\n" +
            "        font-style: normal;\n" +
            "        line-height: 1.38;\n" +
            "        letter-spacing: 0.01px;\n" +
            "        text-align: left;\n" +
            "        color: #212529;\n" +
            "    }\n\n" +
            "    .bottom-controls {\n" +
            "        display: flex;\n" +
            "        justify-content: space-between;\n" +
            "        padding-bottom: 20px;\n" +
            "    }\n\n" +
            "    .history-title {\n" +
            "        font-family: Roboto;\n" +
            "        font-size: 20px;\n" +
            "        font-weight: bold;\n" +
            "        font-stretch: normal;\n" +
            "        font-style: normal;\n" +
            "        line-height: 1.4;\n" +
            "        letter-spacing: normal;\n" +
            "        text-align: left;\n" +
            "        color: #37474f;\n" +
            "        margin: 20px 20px 0px 20px;\n" +
            "    }\n\n" +
            "    .line {\n" +
            "        margin-top: 20px;\n" +
            "        border: solid 1px #bdc6ce;\n" +
            "    }\n\n" +
            "    .history-dialog {\n" +
            "        border-radius: 10px;\n" +
            "        box-shadow: 6px 0 15px 0 rgba(0, 0, 0, 0.12);\n" +
            "        width: 80% !important;\n" +
            "    }\n\n" +
            "    .history-dialog > .calvanex-dialog-titlebar {\n" +
            "        margin: 20px;\n" +
            "        border-radius: 10px;\n" +
            "        background-color: #fff;\n" +
            "        background: #fff;\n" +
            "        border: 0px;\n" +
            "        padding: 0px;\n" +
            "        justify-content: space-between;\n" +
            "        align-items: center;\n" +
            "    }\n\n" +
            "    .history-dialog > .calvanex-dialog-titlebar > .calvanex-dialog-title {\n" +
            "        font-family: Roboto;\n" +
            "        font-size: 18px;\n" +
            "        font-weight: normal;\n" +
            "        font-stretch: normal;\n" +
            "        font-style: normal;\n" +
            "        line-height: 1.11;\n" +
            "        letter-spacing: 0.18px;\n" +
            "        text-align: left;\n" +
            "        color: #212529;\n" +
            "    }\n\n" +
            "    .history-dialog > .calvanex-dialog-content {\n" +
            "        margin: 0px 20px 0px 20px;\n" +
            "    }\n\n" +
            "    .selected-item {\n" +
            "        width: fit-content;\n" +
            "        height: fit-content;\n" +
            "        margin-right: 6px;\n" +
            "        margin-bottom: 6px;\n" +
            "        border-radius: 20px;\n" +
            "        background-color: #339beb;\n" +
            "        color: #fff;\n" +
            "        display: flex;\n" +
            "        align-items: center;\n" +
            "        justify-content: space-between;\n" +
            "        padding-left: 10px;\n" +
            "        padding-right: 3px;\n" +
            "    }\n\n" +
            "    .selected-courses {\n" +
            "        list-style-type: none;\n" +
            "        display: flex;\n" +
            "        padding-inline-start: 0px;\n" +
            "        margin-bottom: 10px;\n" +
            "        flex-wrap: wrap;\n" +
            "    }\n\n" +
            "    .selected-courses:empty {\n" +
            "        margin-bottom: 0px;\n" +
            "    }\n\n" +
            "    .history-dialog > .calvanex-dialog-content {\n" +
            "        height: inherit !important;\n" +
            "    }\n\n" +
            "    .exam-history-table {\n" +
            "        margin-top: 20px;\n" +
            "    }\n\n" +
            "    .exam-history-table > .bottom-controls > .buttons {\n" +
            "        border-top: 0px !important;\n" +
            "    }\n\n" +
            "    .exam-history-table .history-body table tr.odd {\n" +
            "        background-color: #fff;\n" +
            "    }\n\n" +
            "    .history-head {\n" +
            "        display: flex;\n" +
            "        flex-direction: column;\n" +
            "        width: 100%;\n" +
            "    }\n\n" +
            "    .table .body table .actions .action {\n" +
            "        margin-right: 0px;\n" +
            "        margin-left: 0px;\n" +
            "    }\n\n" +
            "    .page-item.dots-icon{\n" +
            "        width: 30px;\n" +
            "    }\n\n" +
            "    .page-item {\n" +
            "        display: table;\n" +
            "    }\n\n" +
            "    .page-item:first-child {\n" +
            "        margin-right: 0px;\n" +
            "    }\n\n" +
            "    .min-row-size {\n" +
            "        padding-right: 0px;\n" +
            "    }\n\n" +
            "    .previous-icon {\n" +
            "        padding-top: 1px;\n" +
            "    }\n\n" +
            "    .pagination {\n" +
            "        margin-right: -12px;\n" +
            "    }\n\n" +
            "    .table .body table thead th .sort{\n" +
            "        width: 11px;\n" +
            "    }\n" +
            "    \n" +
            "    .table .body table thead th div{\n" +
            "        align-items: flex-start;\n" +
            "    }\n\n" +
            "    #user-dialog {\n" +
            "        max-height: 620px;\n" +
            "    }\n\n" +
            "    .table .body table .checkbox{\n" +
            "        position:relative;\n" +
            "        padding: 0px 25px 14px 8px;\n" +
            "    }\n\n" +
            "    .checkbox input[type=\"checkbox\"]{\n" +
            "        opacity:0;\n" +
            "        position:absolute;\n" +
            "        z-index:1;\n" +
            "        width:28px;\n" +
            "        height:28px;\n" +
            "        left:0;\n" +
            "        top:0;\n" +
            "        margin:0;\n" +
            "    }\n\n" +
            "    .checkbox label:before{\n" +
            "        content:\"\";\n" +
            "        width:28px;\n" +
            "        height:28px;\n" +
            "        display:block;\n" +
            "        position:absolute;\n" +
            "        left:0;\n" +
            "        top:0;\n" +
            "        background-image: url(/Content/Images/checkbox_disabled_blue.svg);\n" +
            "    }\n\n" +
            "    .checkbox input[type=\"checkbox\"]:checked + label:before{\n" +
            "        background-image: url(/Content/Images/checkbox_enabled_blue.png);\n" +
            "    }\n\n" +
            "    .btn:focus {\n" +
            "      box-shadow: 0 0 0 0rem;\n" +
            "    }\n\n" +
            "    @media screen and (min-width: 1200px) {\n" +
            "        #exam-history-block {\n" +
            "            display: flex;\n" +
            "        }\n\n" +
            "        #history-content{\n" +
            "            flex: auto;\n" +
            "        }\n\n" +
            "        .filter-content {\n" +
            "            width: auto;\n" +
            "            max-width: 300px;\n" +
            "        }\n" +
            "    }\n" +
            "</style>\n";

        /// <summary>
        /// The control is built in code rather than by the page parser, so the view path that the
        /// .ascx file would normally supply is set here by hand.
        /// </summary>
        public ExamHistoryUserControl()
        {
            // ASP.NET uses this app-relative path as the base for resolving relative paths from
            // this control.
            this.AppRelativeVirtualPath = "~/Views/StHome/ExamHistory.ascx";
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the configured profile for the request is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Connects rendering to the control lifecycle: after the standard initialization, output
        /// comes from RenderView instead of from child controls.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // From now on, ASP.NET calls RenderView, passing the writer and this control, whenever
            // the control renders.
            this.SetRenderMethodDelegate(this.RenderView);
        }

        /// <summary>
        /// Writes the whole view in document order: styles, filter panel, results table, four
        /// picker modals, then client templates and script. Literal fragments alternate with
        /// localized strings and helper output, so moving a single write moves that piece to a
        /// different place in the page and can split an element or a script statement.
        /// </summary>
        private void RenderView(HtmlTextWriter output, Control container)
        {
            // The CSS comes before any markup so the filter and the table appear already styled.
            output.Write(Styles);
            // Opens the header block. The localized page title goes between this literal and the
            // next one.
            output.Write(
                "\n" +
                "<div class=\"history-head\">\n" +
                "    <div class=\"history-title\">");
            output.Write(Calvanex.I18N.Calvanex.Report.ExamResults);
            // Closes the title, draws the divider and opens #exam-history-block, which holds the
            // filter panel and the results. The filter heading text comes next.
            output.Write(
                "</div>\n" +
                "    <div class=\"line\"></div>\n" +
                "</div>\n\n" +
                "<div id=\"exam-history-block\">\n\n" +
                "    <div class=\"filter-content\">\n\n" +
                "        <div class=\"filter-settings\">\n\n" +
                "            <div class=\"filter-title\">\n" +
                "                <span>");
            output.Write(Calvanex.I18N.Calvanex.Report.ResultsSearch);
            // Starts the course row with a clickable add block. The script wires its id to open
            // the full course picker.
            output.Write(
                "</span>\n" +
                "            </div>\n\n" +
                "            <div style=\"display: flex\" class=\"filter-block\">\n\n" +
                "                <div id=\"scrolling-courses-filter-btn\" class=\"icon-block\">\n" +
                "                    <span>");
            output.Write(Calvanex.I18N.Calvanex.Report.Course);
            // This block opens the picker that lists only courses already chosen. Its badge shows
            // countCourses, which the Save button of either course dialog updates.
            output.Write(
                "</span>\n" +
                "                    <div class=\"icon-add-circle-blue\"></div>\n" +
                "                </div>\n\n" +
                "                    <div id=\"scrolling-selected-courses-filter-btn\" class=\"icon-block\">\n" +
                "                        <span>");
            output.Write(Calvanex.I18N.Calvanex.Report.Selected);
            // Same pair of blocks for profiles. Click handlers in the script match their ids, and
            // the badge binds to countProfiles.
            output.Write(
                "</span>\n" +
                "                        <div class=\"ellipse\">\n" +
                "                            <span class=\"count-selected-items\" data-bind=\"text: countCourses\"></span>\n" +
                "                        </div>\n" +
                "                    </div>\n" +
                "            </div>\n\n" +
                "            <div style=\"display: flex\" class=\"filter-block\">\n\n" +
                "                <div id=\"scrolling-profiles-filter-btn\" class=\"icon-block\">\n" +
                "                    <span>");
            output.Write(Calvanex.I18N.Calvanex.Report.Profiles);
            // The second profile block opens the profile picker that shows only selected items.
            output.Write(
                "</span>\n" +
                "                    <div class=\"icon-add-circle-blue\"></div>\n" +
                "                </div>\n\n" +
                "                <div id=\"scrolling-selected-profiles-filter-btn\" class=\"icon-block\">\n" +
                "                    <span>");
            output.Write(Calvanex.I18N.Calvanex.Report.Selected);
            output.Write(
                "</span>\n" +
                "                    <div class=\"ellipse\">\n" +
                "                        <span class=\"count-selected-items\" data-bind=\"text: countProfiles\"></span>\n" +
                "                    </div>\n" +
                "                </div>\n\n" +
                "            </div>\n\n" +
                "            <div class=\"filter-block\">\n" +
                "                <span>");
            output.Write(Calvanex.I18N.Calvanex.Report.AttemptType);
            output.Write(
                "</span>\n" +
                "                <div>\n" +
                "                    ");
            // Server-rendered select for AttemptType with a fixed id. Knockout keeps its value in
            // searchData.AttemptType, and the script turns it into a combobox. clearFilter reads
            // back the option marked selected="selected" in this markup to restore the initial
            // choice.
            output.Write(HtmlExtensions.DropDownListFor(
                this.Html,
                m => m.AttemptType,
                new Dictionary<string, object>
                {
                    { "id", "attempt-type-profile" },
                    { "data-bind", "value: searchData.AttemptType" }
                }));
            output.Write(
                "\n" +
                "                </div>\n" +
                "            </div>\n\n" +
                "            <div class=\"filter-block\">\n" +
                "                <span>");
            output.Write(Calvanex.I18N.Calvanex.Employee.StudyFlow);
            output.Write(
                "</span>\n" +
                "                <div>\n" +
                "                    ");
            // Text box for StudyFlowName. MVC turns the data_bind property name into a data-bind
            // attribute. The box is bound to searchData.StudyFlowIds rather than to a name,
            // because applyFilter writes the resolved flow id into this element and into that
            // observable.
            output.Write(InputExtensions.TextBoxFor(
                this.Html,
                m => m.StudyFlowName,
                new { id = "study-flow-name", data_bind = "value: searchData.StudyFlowIds" }));
            output.Write(
                "\n" +
                "                </div>\n" +
                "            </div>\n\n" +
                "            <div class=\"filter-block\">\n" +
                "                <span>");
            output.Write(Calvanex.I18N.Calvanex.Report.Result);
            output.Write(
                "</span>\n" +
                "                <div>\n" +
                "                     ");
            // The server supplies no options here. Knockout fills them from
            // passedCourseFilterOptions, with the caption option first, so Passed holds "true",
            // "false" or no value when the caption is chosen. The id result is the selector the
            // script uses to turn this select into a combobox.
            output.Write(SelectExtensions.DropDownListFor(
                this.Html,
                m => m.Passed,
                new List<SelectListItem>(),
                new
                {
                    data_bind = "options: passedCourseFilterOptions,optionsText: 'name',optionsValue: 'value',optionsCaption: passedCourseFilterCaption,value: searchData.Passed",
                    id = "result"
                }));
            output.Write(
                "\n" +
                "                </div>\n" +
                "            </div>\n\n" +
                "            <div class=\"filter-block\">\n" +
                "                <span>");
            output.Write(Calvanex.I18N.Calvanex.Prepare.Period);
            // Period chips. Each one calls periodSwitch, which looks up the view model observable
            // whose name equals the element id. The ids week, month and year must therefore stay
            // the same as those property names.
            output.Write(
                "</span>\n" +
                "                <div class=\"periods\">\n" +
                "                    <div id=\"week\" class=\"period\" data-bind=\" click: periodSwitch\">");
            output.Write(Calvanex.I18N.Calvanex.Prepare.Week);
            output.Write(
                "</div>\n" +
                "                    <div id=\"month\" class=\"period\" data-bind=\" click: periodSwitch\">");
            output.Write(Calvanex.I18N.Calvanex.Prepare.Month);
            output.Write(
                "</div>\n" +
                "                    <div id=\"year\" class=\"period\" data-bind=\" click: periodSwitch\">");
            output.Write(Calvanex.I18N.Calvanex.Prepare.Year);
            // Closes the period row and opens the date range row.
            output.Write(
                "</div>\n" +
                "                </div>\n" +
                "            </div>\n\n" +
                "            <div style=\"display: flex\" class=\"filter-block\">\n" +
                "                <div class=\"date-filter\">\n" +
                "                    <span>");
            output.Write(Calvanex.I18N.Calvanex.Prepare.StartLearningDate);
            // Begin date input. Both the value binding and the datepicker binding point at
            // searchData.DateBegin, and the period chips also overwrite it. data-format and the
            // placeholder match the 99.99.9999 mask applied in the script.
            output.Write(
                " </span>\n" +
                "                    <input \r\n" +
                "                        class=\"date-input\" \r\n" +
                "                        id=\"date-begin\" \r\n" +
                "                        data-format=\"00.00.0000\" \r\n" +
                "                        type=\"text\" placeholder=\"__.__.____\"\r\n" +
                "                        data-bind=\"value: searchData.DateBegin, datepicker: searchData.DateBegin\">\n" +
                "                </div>\n" +
                "                <div class=\"date-filter\">\n" +
                "                    <span>");
            output.Write(Calvanex.I18N.Calvanex.Prepare.EndLearningDate);
            // End date input, bound the same way to searchData.DateEnd. After it, the settings
            // block closes and the row with the Search and Clear buttons begins.
            output.Write(
                " </span>\n" +
                "                    <input \r\n" +
                "                        class=\"date-input\" \r\n" +
                "                        id=\"date-end\" \r\n" +
                "                        data-format=\"00.00.0000\" \r\n" +
                "                        type=\"text\" \r\n" +
                "                        placeholder=\"__.__.____\"\r\n" +
                "                        data-bind=\"value: searchData.DateEnd, datepicker: searchData.DateEnd\">\n" +
                "                </div>\n" +
                "            </div>\n\n" +
                "        </div>\n\n" +
                "        <div style=\"display: flex\">\n" +
                "            <a class=\"btn filter-btn filter-btn-apply\" data-bind=\"click: applyFilter\">");
            output.Write(Calvanex.I18N.Calvanex.Report.Search);
            // Search runs applyFilter. The next anchor runs clearFilter.
            output.Write(
                "</a>\n" +
                "            <a class=\"btn filter-btn filter-btn-clear\" data-bind=\"click: clearFilter\">");
            output.Write(Calvanex.I18N.Calvanex.Report.Clear);
            // Closes the filter panel and opens #history-content, the flexible area that the table
            // fills on wide screens.
            output.Write(
                "</a>\n" +
                "        </div>\n\n" +
                "    </div>\n\n" +
                "    <div id=\"history-content\">\n" +
                "        ");

            // Column definitions keyed by row field names. DefaultSortColumn below names one of
            // these keys, MaterialFullName, so renaming that key means changing both places.
            var columns = new List<ColumnOptions>
            {
                new ColumnOptions("PreliminaryExamStatus", Calvanex.I18N.Calvanex.Current.PreliminaryExam, null, true, null),
                new ColumnOptions("MaterialFullName", Calvanex.I18N.Calvanex.Current.Course, null, true, null),
                new ColumnOptions("StartTime", Calvanex.I18N.Calvanex.Report.DateStart, null, true, null),
                new ColumnOptions("FinishTime", Calvanex.I18N.Calvanex.Report.DateFinish, null, true, null),
                new ColumnOptions("TicketNumber", Calvanex.I18N.Calvanex.Prepare.TicketNumber, null, true, null),
                new ColumnOptions("ExamAreas", Calvanex.I18N.Calvanex.Prepare.ExamAreas, null, true, null),
                new ColumnOptions("Status", Calvanex.I18N.Calvanex.Exam.ResultTitle, null, true, null),
                new ColumnOptions("LastProtocolNumber", Calvanex.I18N.Calvanex.Monitoring.Protocol, null, true, null)
            };

            // Per-row icons come from client-side templates. These two ids must match the script
            // blocks with the same ids written further down in this method.
            var rowActions = new List<RowAction>
            {
                new TemplateAction("action-exam-history-print"),
                new TemplateAction("action-exam-history-proctoring")
            };

            // A single table-wide Print action. Its first argument is the same as the name of the
            // global massPrint function defined in the script, and its class mass-print is the
            // value massPrint compares against mass-print-by-pages.
            var tableActions = new List<TableAction>
            {
                new CustomTableAction("massPrint", null, Calvanex.I18N.PlatformShared.Print, new { @class = "mass-print" })
            };

            // Rows load from the current controller's FetchEmployeeHistory action. Filter values
            // arrive later through requestData in the script. Checked rows are named Attempts, and
            // massPrint reads the checked items from the table model's selectedObj.
            var tableOptions = new TableOptions
            {
                SelectUrl = this.Url.Action("FetchEmployeeHistory"),
                TableTemplate = new TableTemplate("HistoryTableTemplates", "tableTemplate"),
                DefaultSortColumn = "MaterialFullName",
                PagingAllowAll = true,
                RowsHighlighting = true,
                AlternativeView = true,
                Sorting = true,
                Columns = columns.ToArray(),
                Checkboxes = true,
                Actions = rowActions.ToArray(),
                CheckboxesName = "Attempts",
                TableActions = tableActions.ToArray(),
                PagesGeneratorSettings = new PagesGeneratorSettings(1, 3, 1)
            };

            // Nothing this call returns is passed to output. The class given here is the selector
            // the script uses to get the table's view model, so the two must stay identical.
            TableHelpers.Table(this.Html, tableOptions, new { @class = "exam-history-table" });

            // Closes #history-content and #exam-history-block. The picker modals follow outside
            // that layout.
            output.Write(
                "</div>\n\n" +
                "</div>\n\n");

            // Full course picker. Its container id and inner id are used again by SetOlimpdialog
            // and by a click handler in the script, which together turn the container into a modal
            // that starts closed.
            ScrollingHelper.VirtualScrolling(this.Html, new ScrollingOptions
            {
                ScrollingContainerId = "scrolling-courses-filter-modal",
                Id = "scrolling-courses-filter",
                Search = true,
                Buttons = true,
                LevelButton = false,
                Height = 500,
                Locale = CultureInfo.CurrentUICulture.Name
            });

            // Course picker that shows only chosen courses. It fills the same CourseIds key and
            // counter as the full picker, so saving in either one replaces the other's choice.
            ScrollingHelper.VirtualScrolling(this.Html, new ScrollingOptions
            {
                ScrollingContainerId = "scrolling-selected-courses-filter-modal",
                Id = "scrolling-selected-courses-filter",
                Search = true,
                Buttons = true,
                LevelButton = false,
                Height = 500,
                Locale = CultureInfo.CurrentUICulture.Name,
                ShowOnlySelected = true
            });

            // Only the profile picker sets the two autocomplete URLs. AutocompleteScrollItemsUrl
            // is the same address that SetOlimpdialog posts to when a profile dialog opens.
            ScrollingHelper.VirtualScrolling(this.Html, new ScrollingOptions
            {
                ScrollingContainerId = "scrolling-profiles-filter-modal",
                Id = "scrolling-profiles-filter",
                Search = true,
                Buttons = true,
                LevelButton = false,
                Height = 500,
                AutocompleteOptionsUrl = this.Url.Action("LookupTag"),
                AutocompleteScrollItemsUrl = "/Admin/GroupsTreeData/GetScrollProfiles",
                Locale = CultureInfo.CurrentUICulture.Name
            });

            // Profile picker that shows only selected items. It shares ProfileIds and
            // countProfiles with the full profile picker.
            ScrollingHelper.VirtualScrolling(this.Html, new ScrollingOptions
            {
                ScrollingContainerId = "scrolling-selected-profiles-filter-modal",
                Id = "scrolling-selected-profiles-filter",
                Search = true,
                Buttons = true,
                LevelButton = false,
                Height = 500,
                Locale = CultureInfo.CurrentUICulture.Name,
                ShowOnlySelected = true
            });

            // The HTML comment opened in this literal ends at the --> in the following literal, so
            // the browser ignores the result-icon template inside it. The print template starts
            // right after the comment closes.
            output.Write(
                "\n\n" +
                "<!-- Функционал временно отключён по согласованию в рамках задачи http://tracker.example/redmine/issues/22951\n" +
                "951\r\n" +
                "<script type=\"text/html\" id=\"action-exam-history-res\n" +
                "    \r\n" +
                "    <a href=\"#\" title=\"");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.PrepareResultTitle);
            // Print template. Profile attempts get an icon with no link. Other attempts get a link
            // to the Admin area's Archive print page, with the attempt id and the attempt's UI
            // locale in the query string.
            output.Write(
                "\" class=\"icon action-exam-history-icon action-exam-history-result-icon action\" data-bind=\"click: function () { ShowResults($data.Id()); }\n" +
                "></a>\r\n" +
                "</\n" +
                "    -->\n" +
                "<script type=\"text/html\" id=\"action-exam-history-print\">\n" +
                "    <!-- ko if: $data.IsProfileAttempt() -->\n" +
                "    <a class=\"action-exam-history-icon action\"></a>\n" +
                "    <!-- /ko -->\n" +
                "     <!-- ko ifnot: $data.IsProfileAttempt() -->\n" +
                "    <a data-bind=\"attr: { href: '");
            // The base URL is generated on the server. The client then appends the query string
            // with Knockout's attr binding.
            output.Write(this.Url.Action("Print", "Archive", new { area = "Admin" }));
            // For attempt 42 with locale ru-RU, the href becomes the Print URL followed by
            // ?attemptId=42&locale=ru-RU. target _blank opens it in a new tab.
            output.Write("' + '?attemptId=' + $data.Id() + '&locale=' + $data.UILocale() }\" title=\"");
            output.Write(Calvanex.I18N.Calvanex.Archive.PrintResultsExamTitle);
            // Next comes the proctoring template, whose tooltip and icon class come directly from
            // the row's ProctoringStatus and ProctoringClass. Then the page script starts: on
            // document ready it takes the table's view model from the element's data and defines
            // period, a holder for a checked flag and a length in days.
            output.Write(
                "\" class=\"icon action-exam-history-icon action-exam-history-print-icon action\" target=\"_blank\" }\"></a>\n" +
                "    <!-- /ko -->\n" +
                "</script></script>\n\n" +
                "<script type=\"text/html\" id=\"action-exam-history-proctoring\">\n" +
                "    <a data-bind=\"attr: { title: $data.ProctoringStatus(), class: $data.ProctoringClass() + ' icon action-exam-history-icon action' }\"></a>\n" +
                "</script>\n\n" +
                "<script>\n" +
                "    $(function () {\n" +
                "        var searchResultsModel = $('.exam-history-table').data('viewModel');\n\n" +
                "        var period = function (check, lengthPeriod) {\n" +
                "            this.check = check;\n" +
                "            this.lengthPeriod = lengthPeriod;\n" +
                "        }\n\n" +
                "        var vm = function () {\n" +
                "            var self = this;\n\n" +
                "            self.passedCourseFilterCaption = '");
            output.Write(Calvanex.I18N.Calvanex.Report.All);
            // The result filter options use string values, so the filter data sent to the server
            // carries "true" or "false" as text.
            output.Write(
                "';\n" +
                "            self.passedCourseFilterOptions = [\n" +
                "                { name: '");
            output.Write(Calvanex.I18N.Calvanex.Report.ExamPassed);
            output.Write(
                "', value: \"true\" },\n" +
                "                { name: '");
            output.Write(Calvanex.I18N.Calvanex.Report.ExamNotPassed);
            // periodSwitch flips the clicked chip's flag. When it turns on, every chip loses its
            // flag and its highlight class, the clicked one gets both back, DateBegin becomes
            // today minus the chip's length and DateEnd becomes today, both in toLocaleDateString
            // format. With today on the 10th of a month, week gives the 3rd as the begin date.
            // Clicking the active chip again turns it off and empties both dates. ResetPeriod
            // clears flags and highlights but leaves the dates, and clearFilter empties those
            // itself. searchData is declared after periodSwitch, but it is only read when a click
            // happens.
            output.Write(
                "', value: \"false\" }\n" +
                "            ];\n\n" +
                "            self.countProfiles = ko.observable(0);\n" +
                "            self.countCourses = ko.observable(0);\n" +
                "            self.week = ko.observable(new period(false, 7));\n" +
                "            self.month = ko.observable(new period(false, 30));\n" +
                "            self.year = ko.observable(new period(false, 365));\n" +
                "            self.test = ko.observable('');\n" +
                "            self.periodSwitch = function (model, event) {\n" +
                "                var element = event.currentTarget;\n" +
                "                var elementId = element.id;\n\n" +
                "                if (self[elementId]() == undefined)\n" +
                "                    return;\n\n" +
                "                self[elementId]().check = !self[elementId]().check;\n\n" +
                "                if (self[elementId]().check) {\n\n" +
                "                    $('.selected-period').removeClass('selected-period');\n\n" +
                "                    $(element).addClass('selected-period');\n\n" +
                "                    self.week().check = false;\n" +
                "                    self.month().check = false;\n" +
                "                    self.year().check = false;\n\n" +
                "                    self[elementId]().check = true;\n\n" +
                "                    var today = new Date();\n\n" +
                "                    var dateBegin = new Date(\n" +
                "                        today.setDate(today.getDate() - self[elementId]().lengthPeriod))\n" +
                "                        .toLocaleDateString()\n" +
                "                        .toString();\n" +
                "                    var dateEnd = new Date().toLocaleDateString().toString();\n\n" +
                "                    self.searchData.DateBegin(dateBegin);\n" +
                "                    self.searchData.DateEnd(dateEnd);\n" +
                "                } else {\n" +
                "                    $(element).removeClass('selected-period');\n" +
                "                    self[elementId]().check = false;\n" +
                "                    self.searchData.DateBegin('');\n" +
                "                    self.searchData.DateEnd('');\n" +
                "                }\n" +
                "            };\n\n" +
                "            self.ResetPeriod = function () {\n" +
                "                $('.selected-period').removeClass('selected-period');\n\n" +
                "                self.week().check = false;\n" +
                "                self.month().check = false;\n" +
                "                self.year().check = false;\n" +
                "            };\n\n" +
                "            self.searchData = {\n" +
                "                AttemptType: ko.observable(''),\n" +
                "                StudyFlowIds: ko.observable(''),\n" +
                "                Passed: ko.observable(''),\n" +
                "                DateBegin: ko.observable(),\n" +
                "                DateEnd: ko.observable(),\n" +
                "                CourseIds: ko.observableArray([]),\n" +
                "                ProfileIds: ko.observableArray([]),\n" +
                "            };\n\n" +
                "            self.applyFilter = function () {\n" +
                "                var s = $('#study-flow-name').data('ui-combobox');\n\n" +
                "                if (s === undefined) {\n" +
                "                    this.searchData.StudyFlowIds(\"\");\n" +
                "                } else {\n" +
                "                    if (s.textBox.val() === \"\") {\n" +
                "                        s.element.val(\"\");\n" +
                "                        this.searchData.StudyFlowIds(\"\");\n" +
                "                    } else {\n" +
                "                        for (var i = 0; i < s.dropDown[0].childElementCount; i++) {\n" +
                "                            if ((s.textBox.val().trim() === s.dropDown[0].children[i].textContent.trim())) {\n" +
                "                                var listElementValue = $(s.dropDown[0].children[i]).data()['uiAutocompleteItem'].value;\n" +
                "                                s.element.val(listElementValue);\n" +
                "                                this.searchData.StudyFlowIds(listElementValue);\n" +
                "                                break;\n" +
                "                            } else {\n" +
                "                                this.searchData.StudyFlowIds(\"-1\");\n" +
                "                            }\n" +
                "                        }\n" +
                "                    }\n" +
                "                }\n\n" +
                "                var data = ko.mapping.toJS(this.searchData);\n\n" +
                "                data.Courses = data.CourseIds.join(',');\n" +
                "                data.Profiles = data.ProfileIds.join(',');\n" +
                "                data.ProfileIds = null;\n" +
                "                data.CourseIds = null;\n\n" +
                "                searchResultsModel.requestData(data);\n" +
                "            };\n\n" +
                "            self.clearFilter = function () {\n" +
                "                this.searchData.StudyFlowIds(\"\");\n" +
                "                this.searchData.Passed(\"\");\n" +
                "                this.searchData.AttemptType($('#attempt-type-profile option[selected=\"selected\"]').first().val());\n" +
                "                this.searchData.DateBegin(\"\");\n" +
                "                this.searchData.DateEnd(\"\");\n" +
                "                this.searchData.CourseIds = [];\n" +
                "                this.searchData.ProfileIds = [];\n" +
                "                this.searchData.Profiles = \"\",\n" +
                "                this.countProfiles(0);\n" +
                "                this.countCourses(0);\n\n" +
                "                searchResultsModel.requestData({});\n\n" +
                "                var s = $('#study-flow-name').data('ui-combobox');\n" +
                "                if (s != undefined) {\n" +
                "                    s.textBox.val('');\n" +
                "                    s.element.val('');\n" +
                "                };\n\n" +
                "                self.ResetPeriod();\n" +
                "            };\n" +
                "        };\n\n" +
                "        var viewModel = new vm();\n\n" +
                "        ko.applyBindings(viewModel, $('.filter-content')[0]);\n\n" +
                "        $('#attempt-type-profile').combobox({\n" +
                "            alternativeView: true,\n" +
                "            appendTo: '#exam-history'\n" +
                "        });\n\n" +
                "        $('#study-flow-name').combobox({\n" +
                "            alternativeView: true,\n" +
                "            source: function (request, response) {\n" +
                "                $.post('");
            // The study flow combobox posts the typed text as filter to LookupStudyFlows, and its
            // dropdown items are what applyFilter scans. An item whose trimmed text equals the
            // trimmed box text gives its autocomplete value to both the hidden element and
            // StudyFlowIds, and the scan stops. Each non-matching item checked before that sets
            // "-1", so text that matches no item sends "-1". An empty box sends an empty string.
            output.Write(this.Url.Action("LookupStudyFlows", "StHome"));
            // After resolving the study flow, applyFilter unwraps searchData with ko.mapping.toJS,
            // joins the id arrays into Courses and Profiles (for example [4, 9] becomes "4,9"),
            // nulls the original arrays and calls requestData. clearFilter empties the fields and
            // counters, reloads with an empty object, blanks the combobox and resets the period
            // chips.
            output.Write(
                "',\n" +
                "                    { filter: request.term },\n" +
                "                    response);\n" +
                "            },\n" +
                "            autocompleteWithValue: true,\n" +
                "            placeholder: '");
            output.Write(Calvanex.I18N.Calvanex.StudyFlow.StudyFlowPlaceholder);
            // The result select becomes a combobox, and both date inputs get a jQuery UI
            // datepicker plus a 99.99.9999 input mask. In jQuery UI, the dateFormat dd.mm.yy
            // writes a four-digit year, so picked dates fit the mask. Each course and profile
            // modal is then configured through SetOlimpdialog, with the searchData key it fills,
            // the counter it updates and the URL that lists its items.
            output.Write(
                "',\n" +
                "            appendTo: '#exam-history'\n" +
                "        });\n\n\n" +
                "        $('#result').combobox({\n" +
                "            alternativeView: true,\n" +
                "            appendTo: '#exam-history'\n" +
                "        });\n\n" +
                "        var datepicker_options = {\n" +
                "            altFormat: \"dd.mm.yyyy\",\n" +
                "            dateFormat: \"dd.mm.yy\",\n" +
                "            yearRange: \"1000:3000\",\n" +
                "            changeMonth: true,\n" +
                "            changeYear: true\n" +
                "        }\n\n" +
                "        $('#date-begin').datepicker(datepicker_options).mask(\"99.99.9999\");\n" +
                "        $('#date-end').datepicker(datepicker_options).mask(\"99.99.9999\");\n\n" +
                "        setStartPositionForDateInputAfterFocus('#date-begin');\n" +
                "        setStartPositionForDateInputAfterFocus('#date-end');\n\n" +
                "        SetOlimpdialog(\n" +
                "            $('#scrolling-profiles-filter-modal'),\n" +
                "            $(\"#scrolling-profiles-filter\"),\n" +
                "            'ProfileIds',\n" +
                "            viewModel.countProfiles,\n" +
                "            '/Admin/GroupsTreeData/GetScrollProfiles',\n" +
                "            viewModel,\n" +
                "            '");
            output.Write(Calvanex.I18N.Calvanex.Prepare.ProfilesChoose);
            // The selected-only profile modal gets the same key, counter and item URL as the full
            // profile modal.
            output.Write(
                "'\n" +
                "        );\n\n" +
                "        SetOlimpdialog(\n" +
                "            $('#scrolling-selected-profiles-filter-modal'),\n" +
                "            $(\"#scrolling-selected-profiles-filter\"),\n" +
                "            'ProfileIds',\n" +
                "            viewModel.countProfiles,\n" +
                "            '/Admin/GroupsTreeData/GetScrollProfiles',\n" +
                "            viewModel,\n" +
                "            '");
            output.Write(Calvanex.I18N.Calvanex.Prepare.ProfilesChoose);
            // The full course modal fills CourseIds and countCourses and loads its items from the
            // course endpoint.
            output.Write(
                "'\n" +
                "        );\n\n" +
                "        SetOlimpdialog(\n" +
                "            $('#scrolling-courses-filter-modal'),\n" +
                "            $(\"#scrolling-courses-filter\"),\n" +
                "            'CourseIds',\n" +
                "            viewModel.countCourses,\n" +
                "            '/Admin/GroupsTreeData/GetScrollCourses',\n" +
                "            viewModel,\n" +
                "            '");
            output.Write(Calvanex.I18N.Calvanex.Prepare.CoursesChoose);
            // The selected-only course modal shares the key, counter and URL of the full course
            // modal.
            output.Write(
                "'\n" +
                "        );\n\n" +
                "        SetOlimpdialog(\n" +
                "            $('#scrolling-selected-courses-filter-modal'),\n" +
                "            $(\"#scrolling-selected-courses-filter\"),\n" +
                "            'CourseIds',\n" +
                "            viewModel.countCourses,\n" +
                "            '/Admin/GroupsTreeData/GetScrollCourses',\n" +
                "            viewModel,\n" +
                "            '");
            output.Write(Calvanex.I18N.Calvanex.Prepare.CoursesChoose);
            // Each add or selected block opens its modal on click. The modals are created with
            // autoOpen set to false, so these handlers are how they appear. ShowResults passes an
            // id to window.Archive. massPrint begins by finding the print buttons by their visible
            // text, compared with the localized Print and PrintByPages captions.
            output.Write(
                "'\n" +
                "        );\n\n" +
                "        $('#scrolling-profiles-filter-btn').click(function () {\n" +
                "            $('#scrolling-profiles-filter-modal').olimpdialog('open');\n" +
                "        });\n\n" +
                "        $('#scrolling-selected-profiles-filter-btn').click(function () {\n" +
                "            $('#scrolling-selected-profiles-filter-modal').olimpdialog('open');\n" +
                "        });\n\n" +
                "        $('#scrolling-courses-filter-btn').click(function () {\n" +
                "            $('#scrolling-courses-filter-modal').olimpdialog('open');\n" +
                "        });\n\n" +
                "        $('#scrolling-selected-courses-filter-btn').click(function () {\n" +
                "            $('#scrolling-selected-courses-filter-modal').olimpdialog('open');\n" +
                "        });\n" +
                "    });\n\n" +
                "    function ShowResults(id) {\n" +
                "        window.Archive.showResults(id);\n" +
                "    }\n\n" +
                "    massPrint = function (model) {\n\n" +
                "        var printButtons = $('#search-results .calvanex-button').filter(function () {\n" +
                "            return this.innerText === '");
            output.Write(Calvanex.I18N.PlatformShared.Print);
            output.Write(
                "'\n" +
                "               || this.innerText === '");
            output.Write(Calvanex.I18N.PlatformShared.PrintByPages);
            // Only a caller whose style class is mass-print-by-pages asks the server to split
            // results by pages. The print buttons are disabled while the request runs. Profile
            // attempts are removed from the checked rows before their ids are taken, so checked
            // rows 7 (a profile attempt) and 8 produce [8].
            output.Write(
                "';\n" +
                "       });\n\n" +
                "        var splitResultsByPages = this.style.class === 'mass-print-by-pages';\n\n" +
                "        $(printButtons).prop(\"disabled\", true);\n" +
                "        $(printButtons).addClass(\"calvanex-button-disabled\");\n\n" +
                "        var selectedNotSaveToProtocolIds = model.selectedObj\n" +
                "            .filter(function (e) {\n" +
                "                return !e.IsProfileAttempt();\n" +
                "            })\n" +
                "            .map(function (e) {\n" +
                "                return e.Id();\n" +
                "            });\n\n" +
                "        if (selectedNotSaveToProtocolIds < 1) {\n" +
                "            model.selectedObj.length > 0\n" +
                "                ? $.Calvanex.showWarning('");
            output.Write(Calvanex.I18N.Calvanex.Report.NoPrintExamSelected);
            // When rows were checked but none can be printed, the first warning appears. When
            // nothing was checked, the second one appears. In both cases the buttons are enabled
            // again before returning.
            output.Write(
                "')\n" +
                "                : $.Calvanex.showWarning('");
            output.Write(Calvanex.I18N.Calvanex.Report.NoExamSelected);
            output.Write(
                "');\n\n" +
                "            $(printButtons).prop(\"disabled\", false);\n" +
                "            $(printButtons).removeClass(\"calvanex-button-disabled\");\n\n" +
                "            return;\n" +
                "        }\n\n" +
                "        $.ajax({\n" +
                "            type: \"POST\",\n" +
                "            url: \"");
            output.Write(this.Url.Action("GetProtocolsPrintFileName", "StHome"));
            // traditional: true makes jQuery send the ids as AttemptIds=8&AttemptIds=9 rather than
            // with bracketed names. When the table has no sort state, sorting is sent as empty
            // strings. The reply is expected to carry a fileName field.
            output.Write(
                "\",\n" +
                "            data: {\n" +
                "                AttemptIds: selectedNotSaveToProtocolIds,\n" +
                "                SortByColumn: model.sorting === undefined ? \"\" : model.sorting.name,\n" +
                "                SortAsc: model.sorting === undefined ? \"\" : model.sorting.asc,\n" +
                "                SplitResultsByPages: splitResultsByPages\n" +
                "            },\n" +
                "            traditional: true,\n" +
                "            success: function (response) {\n" +
                "                $(printButtons).prop(\"disabled\", false);\n" +
                "                $(printButtons).removeClass(\"calvanex-button-disabled\");\n\n" +
                "                if (response.fileName) {\n" +
                "                    window.location.href = \"");
            output.Write(this.Url.Action("GetProtocolsPrintFile", "StHome"));
            // A returned file name leads to navigation to GetProtocolsPrintFile, with the name
            // encoded by $.param. UpdateSelectedItems marks each loaded item whose id is in the
            // saved list: saved [5] and items with ids 3 and 5 set selected only on the second.
            // The comparison is strict, so ids must have the same type on both sides.
            // SetOlimpdialog then sets up a closed, modal, resizable dialog with Choose and Cancel
            // buttons.
            output.Write(
                "\" + \"?\" + $.param({ fileName: response.fileName });\n" +
                "                }\n" +
                "            }\n" +
                "        });\n" +
                "    }\n\n" +
                "    function UpdateSelectedItems(selectedItems, data) {\n" +
                "        if (!data || !selectedItems)\n" +
                "            return;\n\n" +
                "        if (selectedItems && selectedItems.length > 0) {\n" +
                "            for (var i = 0; i < data.length; i++) {\n" +
                "                for (var j = 0; j < selectedItems.length; j++) {\n" +
                "                    if (selectedItems[j] === data[i].id) {\n" +
                "                        data[i].selected = true;\n" +
                "                        break;\n" +
                "                    }\n" +
                "                }\n" +
                "            }\n" +
                "        }\n" +
                "    }\n\n" +
                "    function SetOlimpdialog(modal, filter, searchIds, count, url, model, title) {\n" +
                "        modal.olimpdialog({\n" +
                "            autoOpen: false,\n" +
                "            width: 610,\n" +
                "            title: title,\n" +
                "            resizable: true,\n" +
                "            modal: true,\n" +
                "            minHeight: 710,\n" +
                "            dialogClass: \"history-dialog\",\n" +
                "            buttons: {\n" +
                "                'Save': {\n" +
                "                    text: '");
            output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            // Choose takes the picker's branches, which are the chosen items. It sets the counter
            // to their number and stores their ids as a plain array under the given searchData
            // key, where applyFilter later joins them. The dialog then closes.
            output.Write(
                "',\n" +
                "                    click: function () {\n" +
                "                        var elementFilter = filter[0];\n" +
                "                        count(elementFilter.branches.length);\n" +
                "                        model.searchData[searchIds] = $.map(elementFilter.branches, function (selectedItem) {\n" +
                "                            return selectedItem.id;\n" +
                "                        });\n\n" +
                "                        $(this).olimpdialog('close');\n" +
                "                    },\n" +
                "                    class: 'filter-btn'\n" +
                "                },\n" +
                "                'Cancel': {\n" +
                "                    text: '");
            output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // Cancel only closes the dialog and leaves the stored ids unchanged. On open, the
            // picker is told to clear its autocomplete and a spinner covers the modal. The full
            // item list is then posted for, previously stored ids are marked as selected, the list
            // is handed to the picker, and the dialog is centered again because its content has
            // changed size.
            output.Write(
                "',\n" +
                "                    click: function () {\n" +
                "                        $(this).olimpdialog('close');\n" +
                "                    },\n" +
                "                    class: 'filter-btn filter-btn-cancel'\n" +
                "                }\n" +
                "            },\n" +
                "            onOpen: function (event) {\n" +
                "                var groupFilter = filter[0];\n" +
                "                groupFilter.clearAutocomplete = true;\n" +
                "                var spinerContainer = modal;\n" +
                "                $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n" +
                "                var dialog = event.uiDialog[0];\n" +
                "                $.post(url, function (json) {\n" +
                "                    UpdateSelectedItems(model.searchData[searchIds], json);\n\n" +
                "                    groupFilter.items = json;\n" +
                "                    $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n" +
                "                    $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n" +
                "                });\n" +
                "            }\n" +
                "        });\n" +
                "    }\n" +
                "</script>\n");
        }
    }
}
