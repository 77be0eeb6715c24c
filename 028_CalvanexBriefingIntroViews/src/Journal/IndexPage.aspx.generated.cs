/*
 * Renders the briefing journal into three slots of the BriefingIntro master page: a style block, a
 * Platform.RenderExtensions call, and the main content. The content writes a search block whose
 * filters feed the results table, a per-row info dialog, and, only when Model.AllowGenerateReport
 * is true, a report block plus a form around everything that posts to ReportGenerator/Generate. A
 * closing script ties it together with Knockout: Search and Clear call the table's requestData,
 * the generate button copies the table's sort into hidden inputs before submitting, and lookup
 * comboboxes post typed text to the controller's Lookup actions.
 */
#pragma warning disable 1591

namespace Calvanex.Briefing.Intro.Views.Journal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;
    using Calvanex.I18N.Calvanex.BriefingIntro;
    using Calvanex.Briefing.Intro.ViewModels;

    /// <summary>
    /// The compiled form of Journal/Index.aspx: the briefing journal (the search block, the results
    /// table with its mass delete, the result info dialog and, when allowed, the report form) in the
    /// BriefingIntro master page.
    /// </summary>
    public partial class IndexPage
    {
        /// <summary>
        /// Ties the page to ~/Views/Journal/Index.aspx, the path ASP.NET uses for this page when it
        /// resolves the page's relative paths.
        /// </summary>
        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Journal/Index.aspx";
        }

        /// <summary>
        /// Builds the page before any request data is read: the base call first, then the master
        /// page, culture and the three content templates, and request validation last.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Set here because ASP.NET accepts a master page change only up to PreInit, which
            // comes after FrameworkInitialize; the path is site-rooted, not app-relative.
            MasterPageFile = "/Views/Shared/BriefingIntro.master";
            InitializeCulture();
            // Each key must equal a ContentPlaceHolder id in BriefingIntro.master, and an id the
            // master lacks makes the page fail; the builder only stores a render delegate, so the
            // matching Render_ method writes its markup when the master renders that placeholder.
            AddContentTemplate("Calvanex_BriefingIntro_Css", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_BriefingIntro_Css)));
            AddContentTemplate("Calvanex_BriefingIntro_Js", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_BriefingIntro_Js)));
            AddContentTemplate("Calvanex_BriefingIntro_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_BriefingIntro_Content)));
            // Turns on ASP.NET request validation: form, query string and cookie values are
            // checked when first read, and input that looks like markup throws instead of reaching
            // the model.
            Request.ValidateInput();
        }

        /// <summary>
        /// hide-elements is the class on the report block, the search block and the info dialog, so
        /// all three arrive hidden in the HTML.
        /// </summary>
        private void Render_Calvanex_BriefingIntro_Css(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n");
        }
        private void Render_Calvanex_BriefingIntro_Js(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    ");
            // Only this call goes into the script slot; the page's own script is written at the
            // end of the content slot, after the markup it binds to.
            Platform.RenderExtensions("/calvanex/briefing-intro/briefing-journal");
            @__output.Write("\n");
        }
        /// <summary>
        /// Writes, in order: the row action template, the report form's opening tag, the heading,
        /// the report and search blocks, the results table, the form's closing tag, the info dialog
        /// and the page script. The script finds these by id or name, so renaming one here means
        /// changing it there too.
        /// </summary>
        private void Render_Calvanex_BriefingIntro_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // Knockout template named briefing-info-action, the name given to the table's
            // TemplateAction below; inside it $data is a row whose Id and FullName are called as
            // observables and passed, with the GetBriefingResultInfo URL, to showBriefingInfo.
            @__output.Write("\n    <script type=\"text/html\" id=\"briefing-info-action\">\n        <a href=\"#\" class=\"icon icon-stats action\" title=\"");
            @__output.Write(Common.BriefingInfo);
            @__output.Write("\"\n           data-bind=\"click: function () { \n                var url = '");
            @__output.Write(Url.Action("GetBriefingResultInfo"));
            @__output.Write("';\n                showBriefingInfo(url, $data.Id(), $data.FullName());\n            }\">\n        </a>\n    </script>\n\n    ");
            // The opening and closing form tags are written under the same AllowGenerateReport
            // test, so the form wraps the heading, both blocks and the table only when reporting
            // is allowed; otherwise the page has no form at all.
            if (Model.AllowGenerateReport) {
            @__output.Write("\n    <form action=\"");
            @__output.Write(Url.Action("Generate", "ReportGenerator"));
            // briefingintro-form is the id the generate button's handler submits.
            @__output.Write("\" id=\"briefingintro-form\" autocomplete=\"off\" method=\"post\">\n    ");
            }
            @__output.Write("\n    <h1>");
            @__output.Write(Common.Journal);
            @__output.Write("</h1>\n    <div class=\"block\">\n        ");
            if (Model.AllowGenerateReport) {
            // SortColumn and SortAsc start empty; the generate handler fills them from the table's
            // current sorting just before submit, so the post carries the sort shown on screen.
            @__output.Write("\n            <div id=\"report-block\" class=\"hide-elements\">\n                <input type=\"hidden\" name=\"SortColumn\" id=\"sort-column\"/>\n                <input type=\"hidden\" name=\"SortAsc\" id=\"sort-asc\"/>\n                <table class=\"form-table\">\n                    <tr>\n                        <th>");
            @__output.Write(Common.Template);
            @__output.Write("</th>\n                        <td>\n                            ");
            // The template picker comes from the InPlace child action of
            // BriefingIntroReportManager, rendered inline in this cell.
            Html.RenderAction("InPlace", "BriefingIntroReportManager");
            @__output.Write("</td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.BriefingReportInstructorName);
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");
            // The explicit ids replace the ones MVC would derive, but the posted name stays
            // InstructorName; Company and CompanySubdivisionForBriefing below work the same way.
            @__output.Write(Html.TextBoxFor(m => m.InstructorName, new { id="instructor-name", style = "width:100%" }));
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.BriefingReportCompany);
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");
            @__output.Write(Html.TextBoxFor(m => m.Company, new { id="report-company-name", style = "width:100%" }));
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th style=\"width: 250px; white-space: normal;\">");
            @__output.Write(Common.BriefingReportCompanySubdivision);
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");
            @__output.Write(Html.TextBoxFor(m => m.CompanySubdivisionForBriefing, new { id="report-company-subdivison-for-briefing", style = "width:100%" }));
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                \n                    <tr>\n                        <th>");
            @__output.Write(Common.AllResults);
            @__output.Write("</th>\n                        <td class=\"checkbox\">\n                            ");
            // MVC turns data_bind into a data-bind attribute, and CheckBoxFor adds a hidden false
            // input, so an unticked box still posts AllEntities=false; ticking it shows the range
            // boxes through protocolAllResults.
            @__output.Write(Html.CheckBoxFor(m => m.AllEntities, new { data_bind = "checked: protocolAllResults", style = "margin-right: 10px; vertical-align: middle;" }));
            @__output.Write("\n                            <div class=\"visible-inline-block\" data-bind=\"visible: protocolAllResults\">\n                                <div class=\"calvanex-validation-error\">");
            // Message slots for the two range fields, filled by the client validation that the
            // range subscriptions run through Validate.
            @__output.Write(Html.ValidationMessageFor(m => m.RangeBegin));
            @__output.Write("</div>\n                                <div class=\"calvanex-validation-error\">");
            @__output.Write(Html.ValidationMessageFor(m => m.RangeEnd));
            @__output.Write("</div>\n                                <label>");
            @__output.Write(Calvanex.I18N.Calvanex.Report.RangeBeginName);
            @__output.Write("</label>\n                                ");
            // No id is passed, so MVC names the box RangeBegin, which Validate("#RangeBegin") in
            // the script relies on. The value binding makes protocolRangeBegin, starting at 1,
            // overwrite the model value once bindings apply.
            @__output.Write(Html.TextBoxFor(m => m.RangeBegin, new { data_bind = "value: protocolRangeBegin", style = "border: 1px solid #ccc;" }));
            @__output.Write("\n                                <label>");
            @__output.Write(Calvanex.I18N.Calvanex.Report.RangeEndName);
            @__output.Write("</label>\n                                ");
            // Same as RangeBegin: the id is RangeEnd, and protocolRangeEnd's 1000 replaces the
            // model value when bound.
            @__output.Write(Html.TextBoxFor(m => m.RangeEnd, new { data_bind = "value: protocolRangeEnd", style = "border: 1px solid #ccc;" }));
            // Type button keeps a click from submitting the form directly; the script's handler
            // submits only after copying the sort.
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <button type=\"button\" id=\"generate-report-button\" class=\"link-button calvanex-button\">");
            @__output.Write(Common.GenerateButton);
            @__output.Write("</button>\n                        </td>\n                    </tr>\n                </table>\n            </div>\n        ");
            }
            // These inputs carry names such as FullNameFilter; when the report form is rendered
            // they lie inside it, so a report post also sends the current search values. The table
            // itself gets its filters only through applyFilter.
            @__output.Write("\n        <div id=\"search-block\" class=\"hide-elements\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th>");
            @__output.Write(Common.FullName);
            // employee-name is where the script attaches the LookupEmployeeName combobox; the
            // company, subdivision, placement and appointment inputs below follow the same
            // id-to-lookup pattern.
            @__output.Write("</th>\n                    <td>\n                        <input id=\"employee-name\" name=\"FullNameFilter\" style=\"width:100%\" type=\"text\" data-bind=\"value: searchData.FullName\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Common.BirthDate);
            // Found by its name BirthDateFilter; the script gives it a datepicker limited to 1920
            // through the current year and the mask 99.99.99?99, which takes 05.03.24 as well as
            // 05.03.2024.
            @__output.Write("</th>\n                    <td class=\"date-span\">\n                        <input type=\"text\" name=\"BirthDateFilter\" data-bind=\"value: searchData.BirthDate\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Common.Company);
            @__output.Write("</th>\n                    <td>\n                        <input id=\"company-name\" name=\"CompanyFilter\" style=\"width:100%\" type=\"text\" data-bind=\"value: searchData.CompanyName\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Common.Subdivision);
            @__output.Write("</th>\n                    <td>\n                        <input id=\"subdivision-name\" name=\"SubdivisionFilter\" style=\"width:100%\" type=\"text\" data-bind=\"value: searchData.SubdivisionName\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Common.Placement);
            @__output.Write("</th>\n                    <td>\n                        <input id=\"placement-name\" name=\"PlacementFilter\" style=\"width:100%\" type=\"text\" data-bind=\"value: searchData.PlacementName\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Common.Appointment);
            @__output.Write("</th>\n                    <td>\n                        <input id=\"appointment-name\" name=\"AppointmentFilter\" style=\"width:100%\" type=\"text\" data-bind=\"value: searchData.AppointmentName\"/>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Common.Number);
            // The period row's id lets the script put datepickers and the same mask on just the
            // two inputs in its date-span cell; the Week, Month and Year links fill both through
            // setPeriod.
            @__output.Write("</th>\n                    <td>\n                        <input id=\"employee-number\" style=\"width:100%\" name=\"NumberFilter\" type=\"text\" data-bind=\"value: searchData.Number\"/>\n                    </td>\n                </tr>\n                <tr id=\"period\">\n                    <th class=\"period-head\">");
            @__output.Write(Common.BriefingDate);
            @__output.Write("</th>\n                    <td class=\"date-span\">\n                        <div class=\"set-period-menu\">\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodWeek\">");
            @__output.Write(Common.Week);
            @__output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodMonth\">");
            @__output.Write(Common.Month);
            @__output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodYear\">");
            @__output.Write(Common.Year);
            @__output.Write("</a>\n                        </div>\n                        <div>\n                            <span>");
            @__output.Write(Common.PeriodBegin);
            @__output.Write("</span>\n                            <input type=\"text\" name=\"BriefingStartFilter\" data-bind=\"value: searchData.DateStart\" />\n                            <span>");
            @__output.Write(Common.PeriodEnd);
            @__output.Write("</span>\n                            <input type=\"text\" name=\"BriefingEndFilter\" data-bind=\"value: searchData.DateEnd\" />\n                        </div>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            // applyFilter reads briefing-name straight from its combobox text box, not from the
            // bound BriefingName observable.
            @__output.Write(Common.BriefingName);
            // Search and Clear call applyFilter and clearFilter through Knockout, but the search
            // block is bound only inside the $.i18n.loadNamespace callback, so until that
            // namespace loads the buttons do nothing.
            @__output.Write("</th>\n                    <td>\n                        <input id=\"briefing-name\" name=\"BriefingNameFilter\" type=\"text\" data-bind=\"value: searchData.BriefingName\"/>\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click: applyFilter\">");
            @__output.Write(Common.Search);
            @__output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearFilter\">");
            @__output.Write(Common.Clear);
            @__output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n\n        ");
            // SelectUrl points at GetEmployees, rows are keyed by Id and grouped by FullName, the
            // default sort is BriefingFullName, and the row checkboxes are named BriefingResults.
            // The html id archive-results is where the script reads the table's view model with
            // data('viewModel') for its sorting, requestData and rowsCount, so that id must stay.
            Html.Table(new TableOptions
        {
            RowId = "Id",
            Checkboxes = true,
            DefaultSortColumn = "BriefingFullName",
            CheckboxesName = "BriefingResults",
            RowsHighlighting = true,
            SelectUrl = Url.Action("GetEmployees"),
            GroupBy = "FullName",
            Columns = new[]
            {
                new ColumnOptions("BriefingFullName", Common.BriefingText, null, true, null),
                new ColumnOptions("Timestamp", Common.BriefingDateText, null, true, null),
                new ColumnOptions("CompanyName", Common.Company, null, false, null),
                new ColumnOptions("PlacementName", Common.Placement, null, false, null),
                new ColumnOptions("AppointmentName", Common.Appointment, null, false, null)
            },
            Actions = new RowAction[]
            {
                new TemplateAction("briefing-info-action")
            },
            TableActions = new TableAction[]
            {        
                 new MassDeleteAction(Url.Action("MassDelete"), Common.ConfirmMassDelete, Common.Delete)
                 {
                    // The mass delete action gets the MassDelete URL and three messages: the
                    // confirm text, one for an empty selection and one for success.
                    MessageIfNothingSelected = Common.NoBriefingsSelected,
                    SuccessMessage = Common.BriefingsSuccessfullyDeleted,
                 }
            }
        }, new { id = "archive-results" });
            @__output.Write("\n    </div>\n    ");
            if (Model.AllowGenerateReport) {
            @__output.Write("\n    </form>\n    ");
            }
            // The dialog's data-binds name fields of briefingResultViewModel, which the script
            // binds to this element; a field added here needs a matching observable there, or
            // Knockout fails on the unknown name.
            @__output.Write("\n\n    <div id=\"briefing-info-dialog\" class=\"hide-elements\">\n        <div id=\"employee-info\">\n            <h1 data-bind=\"text: FullName\"></h1>\n            <div class=\"block\">\n                <table class=\"form-table\">\n                    <tr class=\"first\">\n                        <th>");
            @__output.Write(Common.Company);
            @__output.Write("</th>\n                        <td data-bind=\"text: CompanyName\"></td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.Subdivision);
            @__output.Write("</th>\n                        <td data-bind=\"text: SubdivisionName\"></td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.Placement);
            @__output.Write("</th>\n                        <td data-bind=\"text: PlacementName\"></td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.Appointment);
            @__output.Write("</th>\n                        <td data-bind=\"text: AppointmentName\"></td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.Number);
            @__output.Write("</th>\n                        <td data-bind=\"text: Number\"></td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.HireDate);
            @__output.Write("</th>\n                        <td data-bind=\"text: HireDate\"></td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.BriefingBeginDate);
            @__output.Write("</th>\n                        <td data-bind=\"text: BriefingBeginDate\"></td>\n                    </tr>\n                    <tr>\n                        <th>");
            @__output.Write(Common.BriefingEndDate);
            // The two photos take their src straight from the AuthEvidence and ResultEvidence
            // observables.
            @__output.Write("</th>\n                        <td data-bind=\"text: BriefingEndDate\"></td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <table class=\"briefing-results-photos\">\n                                <tr class=\"last\">\n                                    <td class=\"briefing-results-photo-container\">\n                                        <img data-bind=\"attr: { src: AuthEvidence }\" alt=\"");
            @__output.Write(Common.AuthEvidence);
            @__output.Write("\" title=\"");
            @__output.Write(Common.AuthEvidence);
            @__output.Write("\"/>\n                                    </td>\n                                    <td class=\"briefing-results-photo-container\">\n                                        <img data-bind=\"attr: { src: ResultEvidence }\" alt=\"");
            @__output.Write(Common.ResultEvidence);
            @__output.Write("\" title=\"");
            @__output.Write(Common.ResultEvidence);
            // Validate runs jQuery Validation's valid() on one field. protocolModel starts
            // unticked with the range 1 to 1000 and is bound only when the report block exists.
            // The generate handler calls getTableViewModel, a var assigned a few lines later; this
            // works because clicks come after the ready handler has run. markButton un-bolds every
            // period link and bolds only the one passed. searchData holds one observable per
            // search input, and its __callback warns when the table comes back with zero rows.
            @__output.Write("\"/>\n                                    </td>\n                                </tr>\n                            </table>\n                        </td>\n                    </tr>\n                </table>\n            </div>\n        </div>\n    </div>\n    \n    <script type=\"text/javascript\">\n        function Validate(selector) {\n            $(selector).valid();\n        }\n\n        var protocolModel = {\n            protocolAllResults: ko.observable(false),\n            protocolRangeBegin: ko.observable(1),\n            protocolRangeEnd: ko.observable(1000)\n        };\n\n        $(document).ready(function () {\n            if ($('#report-block').length > 0)\n                ko.applyBindings(protocolModel, $('#report-block')[0]);\n\n            $('#generate-report-button').on('click', function () {\n                var form = $('#briefingintro-form');\n                var table = getTableViewModel();\n                $(\"#sort-column\").val(table.sorting().name);\n                $(\"#sort-asc\").val(table.sorting().asc);\n                form.submit();\n            });\n\n            var getTableViewModel = function () {\n                return $('#archive-results').data('viewModel');\n            };\n\n            var markButton = function (domElement) {\n                $(\".set-period-button\").css(\"font-weight\", \"normal\");\n\n                if (domElement)\n                    $(domElement).css(\"font-weight\", \"bold\");\n            }\n\n            var viewModel = {\n                searchData: {\n                    FullName: ko.observable(),\n                    BirthDate: ko.observable(),\n                    CompanyName: ko.observable(),\n                    SubdivisionName: ko.observable(),\n                    PlacementName: ko.observable(),\n                    AppointmentName: ko.observable(),\n                    Number: ko.observable(),\n                    DateStart: ko.observable(),\n                    DateEnd: ko.observable(),\n                    BriefingName: ko.observable(),\n                    __callback: function () {\n                        var viewModel = getTableViewModel();\n                        if (!viewModel.rowsCount()) {\n                            $.Calvanex.showWarning('");
            // Unlike the block headers, which the script loads through $.i18n, this warning text
            // is written in by the server.
            @__output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);
            // applyFilter sends the observables but takes BriefingName and Number from the
            // combobox text boxes; clearFilter empties them and sends only __callback. setPeriod
            // sets DateStart and DateEnd, whose subscriptions un-bold every link, and only then
            // bolds the clicked one, so a hand-typed date leaves none bold. On 15 March, Week
            // gives 9 to 15 March, Month 16 February to 15 March, Year 16 March last year to
            // today, as dd.mm.yyyy. Each range box revalidates the other only when that value has
            // a length, which the starting numbers 1 and 1000 lack until edited.
            @__output.Write("');\n                        }\n                    }\n                },\n                applyFilter: function () {\n                    var data = ko.mapping.toJS(this.searchData),\n                        viewModel = getTableViewModel();\n                    data.BriefingName = $('#briefing-name').data().uiCombobox.textBox.val();\n                    data.Number = $('#employee-number').data().uiCombobox.textBox.val();\n                    viewModel.requestData(data);\n                },\n                clearFilter: function () {\n                    var viewModel = getTableViewModel();\n\n                    this.searchData.FullName(\"\");\n                    this.searchData.BirthDate(\"\");\n                    this.searchData.CompanyName(\"\");\n                    this.searchData.SubdivisionName(\"\");\n                    this.searchData.PlacementName(\"\");\n                    this.searchData.AppointmentName(\"\");\n                    this.searchData.Number(\"\");\n                    this.searchData.DateStart(\"\");\n                    this.searchData.DateEnd(\"\");\n                    this.searchData.BriefingName(\"\");\n\n                    $('#employee-number').data().uiCombobox.textBox.val(\"\");\n                    viewModel.requestData({ __callback: this.searchData.__callback });\n                },\n                setPeriod: function (dateBegin, dateEnd, elementToMark) {\n                    this.searchData.DateStart(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n                    this.searchData.DateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n                    markButton(elementToMark);\n                },\n                setPeriodWeek: function (item, event) {\n                    var period = 6;\n                    var dateBegin = new Date();\n                    dateBegin.setDate(dateBegin.getDate() - period);\n                    this.setPeriod(dateBegin, new Date(), event.target);\n                },\n                setPeriodMonth: function (item, event) {\n                    var period = 1;\n                    var dateBegin = new Date();\n                    dateBegin.setMonth(dateBegin.getMonth() - period);\n                    dateBegin.setDate(dateBegin.getDate() + 1);\n                    this.setPeriod(dateBegin, new Date(), event.target);\n                },\n                setPeriodYear: function (item, event) {\n                    var period = 1;\n                    var dateBegin = new Date();\n                    dateBegin.setFullYear(dateBegin.getFullYear() - period);\n                    dateBegin.setDate(dateBegin.getDate() + 1);\n                    this.setPeriod(dateBegin, new Date(), event.target);\n                }\n            };\n\n            viewModel.searchData.DateStart.subscribe(function () {\n                markButton(null);\n            });\n\n            viewModel.searchData.DateEnd.subscribe(function () {\n                markButton(null);\n            });\n\n            protocolModel.protocolRangeBegin.subscribe(function () {\n                Validate(\"#RangeBegin\");\n                if (protocolModel.protocolRangeEnd().length > 0) {\n                    Validate(\"#RangeEnd\");\n                }\n            });\n            protocolModel.protocolRangeEnd.subscribe(function () {\n                Validate(\"#RangeEnd\");\n                if (protocolModel.protocolRangeBegin().length > 0) {\n                    Validate(\"#RangeBegin\");\n                }\n            });\n\n            var briefingResultViewModel = {\n                FullName: ko.observable(''),\n                CompanyName: ko.observable(''),\n                SubdivisionName: ko.observable(''),\n                PlacementName: ko.observable(''),\n                AppointmentName: ko.observable(''),\n                Number: ko.observable(''),\n                HireDate: ko.observable(''),\n                AuthEvidence: ko.observable(''),\n                ResultEvidence: ko.observable(''),\n                BriefingBeginDate: ko.observable(''),\n                BriefingEndDate: ko.observable('')\n            };\n\n            ko.applyBindings(briefingResultViewModel, $('#briefing-info-dialog')[0]);\n\n            $.i18n.loadNamespace(\"Calvanex.Briefing.Intro.I18N\", function () {\n                var searchBlock = $('#search-block');\n\n                ko.applyBindings(viewModel, searchBlock[0]);\n                searchBlock.collapsibleBlock({ headerText: $.i18n.t('Calvanex.Briefing.Intro.I18N:JournalSearch') });\n                searchBlock.find('[name=\"BirthDateFilter\"]').datepicker({ changeMonth: true, changeYear: true, yearRange: \"1920:+0\" }).mask(\"99.99.99?99\");\n                searchBlock.find('#period .date-span input').datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n                searchBlock.find('.last button').olimpbutton();\n\n                setStartPositionForDateInputAfterFocus('.date-span input');\n\n                var reportBlock = $('#report-block');\n                reportBlock.collapsibleBlock({ headerText: $.i18n.t('Calvanex.Briefing.Intro.I18N:GenerateReport') });\n\n                $('#briefing-info-dialog').olimpdialog({\n                    autoOpen: false,\n                    draggable: false,\n                    resizable: false,\n                    modal: true,\n                    width: '60%',\n                    title: $.i18n.t('Calvanex.Briefing.Intro.I18N:BriefingInfo')\n                });\n            }, \"json\");\n\n        $('#briefing-name').combobox({\n            source: function (request, response) {\n                $.post('");
            // The briefing-name combobox is the only lookup left with its default minLength and
            // dropDown; each term goes to LookupBriefingName as filter, and the reply is passed
            // straight to the widget's response callback.
            @__output.Write(Url.Action("LookupBriefingName"));
            @__output.Write("', { filter: request.term }, response);\n            }\n        });\n\n        $('#employee-name').combobox({\n            minLength: 2,\n            dropDown: false,\n            source: function (request, response) {\n                $.post('");
            // Employee names, like the companies, subdivisions, placements and appointments below,
            // are looked up only from two typed characters and with the drop-down button off.
            @__output.Write(Url.Action("LookupEmployeeName"));
            @__output.Write("', { filter: request.term }, response);\n            }\n        });\n\n        $('#company-name').combobox({\n            minLength: 2,\n            dropDown: false,\n            source: function (request, response) {\n                $.post('");
            @__output.Write(Url.Action("LookupCompanyName"));
            @__output.Write("', { filter: request.term }, response);\n                    }\n        });\n\n        $('#subdivision-name').combobox({\n            minLength: 2,\n            dropDown: false,\n            source: function (request, response) {\n                $.post('");
            @__output.Write(Url.Action("LookupSubdivisionName"));
            @__output.Write("', { filter: request.term }, response);\n            }\n        });\n\n        $('#placement-name').combobox({\n            minLength: 2,\n            dropDown: false,\n            source: function (request, response) {\n                $.post('");
            @__output.Write(Url.Action("LookupPlacementName"));
            @__output.Write("', { filter: request.term }, response);\n            }\n        });\n\n        $('#appointment-name').combobox({\n            minLength: 2,\n            dropDown: false,\n            source: function (request, response) {\n                $.post('");
            @__output.Write(Url.Action("LookupAppointmentName"));
            @__output.Write("', { filter: request.term }, response);\n            }\n        });\n\n        $('#employee-number').combobox({\n            minLength: 2,\n            autocompleteWithValue: true,\n            source: function (request, response) {\n                $.post('");
            // employee-number also waits for two characters but keeps its drop-down and sets
            // autocompleteWithValue; applyFilter and clearFilter both use its text box directly
            // rather than the Number observable.
            @__output.Write(Url.Action("LookupEmployeeNumber"));
            // Closes the ready handler; the comboboxes are created in it right away, not in the
            // i18n callback, so lookups work before the namespace loads.
            @__output.Write("', { filter: request.term }, response);\n            }\n        });\n    });\n    </script>\n");
        }

    }
}
#pragma warning restore 1591
