/*
 * Renders the workers' answer statistics page as raw HTML and inline JavaScript inside a shared
 * master page. Server-side values, such as localized labels, dropdown lists, action URLs and the
 * default filter, are written straight into the markup and into script literals. In the browser, a
 * Knockout filter model on the filter block keeps its state in the URL hash and in a subdivisions
 * cookie. That model feeds the main statistics table, the CSV download and two detail dialogs that
 * load per-worker data on demand. The render steps run in a fixed order, because the immediate
 * dialog script expects the dialog markup above it.
 */
namespace Calvanex.Analytics.Views.AnswerStatistics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;

    using Calvanex.Analytics.I18N;
    using Calvanex.Analytics.ViewModels;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
 
    /// <summary>
    /// Typed MVC view page whose whole body is one content template; every piece of markup comes
    /// from the private Render methods, called in sequence by RenderContent.
    /// </summary>
    public class WorkersStatisticsPage : ViewPage<WorkersStatisticsViewModel>
    {
        /// <summary>
        /// Master page applied in FrameworkInitialize; the content below fills one of its
        /// placeholders.
        /// </summary>
        private const string MasterPage = "/Views/Shared/Register.master";
        /// <summary>
        /// Must equal the id of a ContentPlaceHolder in the master page, or the content template
        /// registered below has no slot to fill.
        /// </summary>
        private const string ContentPlaceHolderId = "Calvanex_Register_Content";

        public WorkersStatisticsPage()
        {
            // Gives the page the app-relative path of the view it stands for, so relative
            // references resolve as they would for an .aspx at that location.
            AppRelativeVirtualPath = "~/Views/AnswerStatistics/WorkersStatistics.aspx";
        }

        /// <summary>
        /// Runs before the control tree is built, so the master page and content template are in
        /// place before any rendering starts.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Set before AddContentTemplate so the template is matched against this master's
            // placeholders.
            MasterPageFile = MasterPage;
            InitializeCulture();
            // Registers BuildContent as the builder for the placeholder; it runs only when the
            // master page instantiates that placeholder.
            AddContentTemplate(ContentPlaceHolderId, new CompiledTemplateBuilder(BuildContent));
        }

        private void BuildContent(Control container)
        {
            // The container gets no child controls; at render time it calls RenderContent, which
            // writes all markup directly to the output.
            container.SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// Writes the page body top to bottom, so the order of these calls is the order of the
        /// elements in the HTML.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            RenderFilter(output);
            RenderHeaderAndTemplates(output);
            // The dialog markup must be written before RenderDialogScript, because that script
            // calls olimpdialog on both dialog ids as soon as the parser reaches it, not on
            // document ready.
            RenderDialogs(output);
            RenderDialogScript(output);
            // The statistics table comes after the dialog script, yet the templates it references
            // are already written by RenderHeaderAndTemplates.
            RenderStatisticsTable(output);
            // The page script goes last; it relies on the filter block, the table and the global
            // helpers defined by RenderDialogScript.
            RenderPageScript(output);
        }

        /// <summary>
        /// Writes the page styles and the collapsible filter form; every input is bound to a
        /// property of viewModel.filterData, which is built in RenderPageScript.
        /// </summary>
        private void RenderFilter(HtmlTextWriter output)
        {
            // The form table is shown only while the Knockout observable expanded is true, and
            // that starts false, so the filter starts collapsed; the header link toggles it.
            output.Write("\n    <style type=\"text/css\">\n        td.checkbox > input[type=\"radio\"]:not(:last-child) {\n            border-right: 1px solid black;\n            margin-right: 2px;\n        }\n\n        #passed-info-dialog, #errors-info-dialog {\n            max-height: 400px;\n        }\n\n        .photo-container {\n            width: 85px;\n            height: 108px;\n        }\n\n        .photo-container > img {\n            width: 100%;\n            height: 100%;\n        }\n    </style>\n\n\t<div id=\"filter-block\">\n\t\t<h1>Фильтр (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\n\t\t<div class=\"block\">\n\t\t\t<table class=\"form-table\" data-bind=\"visible: expanded\">\n\t\t\t\t<tr class=\"first\">\n\t\t\t\t\t<th>");
            output.Write(Statistics.DateFilter);
            output.Write("</th>\n\t\t\t\t\t<td class=\"date-span\">\n\t\t\t\t\t\t<span>с</span> \n\t\t\t\t\t\t<input id=\"dateBegin\" type=\"text\" data-bind=\"value: filterData.DateStart\" />\n\t\t\t\t\t\t<span>по</span>\n\t\t\t\t\t\t<input id=\"dateEnd\" type=\"text\" data-bind=\"value: filterData.DateEnd\" />\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n                <tr>\n\t\t\t\t    <th>");
            output.Write(Statistics.BriefingType);
            output.Write("</th>\n\t\t\t\t    <td class=\"checkbox\">\n\t\t\t\t\t    <input id=\"show-p-briefings\" type=\"checkbox\" data-bind=\"checked: filterData.ShowPreshiftBriefings\" />\n\t\t\t\t\t    <label for=\"show-p-briefings\" style=\"margin-right: 20px;\">");
            output.Write(Statistics.PreshiftBriefing);
            output.Write("</label>\n\t\t\t\t\n\t\t\t\t\t    <input id=\"show-w-briefings\" type=\"checkbox\" data-bind=\"checked: filterData.ShowWorkplaceBriefings\" />\n\t\t\t\t\t    <label for=\"show-w-briefings\" style=\"margin-right: 20px;\">");
            output.Write(Statistics.WorkplaceBriefing);
            output.Write("</label>\n\t\t\t\t    </td>\n\t\t\t    </tr>\n                <tr>\n\t\t\t\t    <th>");
            output.Write(Statistics.Worker);
            output.Write("</th>\n\t\t\t\t    <td>\n\t\t\t\t\t    <input type=\"text\" id=\"search-full-names\" data-bind=\"value: filterData.FullNames\" /> \n\t\t\t\t    </td>\n\t\t\t    </tr>\n                <tr>\n                    <th>");
            output.Write(Statistics.Subdivision);
            output.Write("</th>\n                    <td>\n                        ");

            // The subdivision list is a multi-select with no Knockout binding; its values are read
            // with jQuery in serializeFilterData and joined with the list separator.
            var subdivisionAttributes = new Dictionary<string, object>
            {
                { "multiple", "true" },
                { "id", "subdivison-filter-list" }
            };
            // The selection is set from Model.SubdivisionId; on the client the multiselect plugin
            // takes over and updateSubdivisionsfilters overrides it.
            output.Write(Html.DropDownListFor(m => m.SubdivisionId, Model.AllSubdivisions, subdivisionAttributes));

            output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            output.Write(Statistics.Profession);
            output.Write("</th>\n                    <td>\n                        ");

            // Unlike subdivisions, profession is bound straight to filterData.ProfessionId through
            // a data-bind attribute.
            var professionAttributes = new Dictionary<string, object>
            {
                { "data-bind", "value: filterData.ProfessionId" }
            };
            // The Statistics.All option label adds a first option with an empty value, which
            // resetFilterData picks by setting ProfessionId to ''.
            output.Write(Html.DropDownListFor(m => m.ProfessionId, Model.AllProfessions, Statistics.All, professionAttributes));

            output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            output.Write(Statistics.WorkShift);
            output.Write("</th>\n                    <td>\n                        ");

            var workShiftAttributes = new Dictionary<string, object>
            {
                { "data-bind", "value: filterData.WorkShiftId" }
            };
            // Same pattern as the profession list; WorkShiftId starts as the string written in
            // RenderPageScript, empty for global users.
            output.Write(Html.DropDownListFor(m => m.WorkShiftId, Model.AllWorkShifts, Statistics.All, workShiftAttributes));

            // Both buttons call methods of the filter model by click binding, so they work only
            // after ko.applyBindings runs in the page script.
            output.Write("\n                    </td>\n                </tr>\n\t\t\t\t<tr class=\"last\">\n\t\t\t\t\t<td colspan=\"2\">\n\t\t\t\t\t\t<button type=\"button\" data-bind=\"click: submitFilterData\">Показать</button>\n\t\t\t\t\t\t<button type=\"button\" data-bind=\"click: resetFilterData\">Сбросить</button>\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t</table>\n\t\t</div>\n\t</div>\n        \n");
        }

        /// <summary>
        /// Writes the page heading with the CSV download link and the Knockout templates that the
        /// table columns name through TemplateId.
        /// </summary>
        private void RenderHeaderAndTemplates(HtmlTextWriter output)
        {
            output.Write("    <div class=\"header-block\">\n        <h1>");
            output.Write(Statistics.WorkersStatistics);
            output.Write("</h1>\n        <a href=\"#\" id=\"download-workers-statistics-csv\">");
            output.Write(Statistics.DownloadCSV);
            // The errors-info-link template makes the error count a link; clicking it passes the
            // row model to the global showErrorsInfoBy defined in RenderDialogScript.
            output.Write("</a>\n    </div>\n    \n    <script type=\"text/html\" id=\"errors-info-link\">\n        <a href=\"#\" \n           title=\"");
            output.Write(Statistics.Top10WrongAnsweredQuestions);
            // The passed-info-link template works the same way for the passed count, calling
            // showPassedInfoBy.
            output.Write("\" \n           data-bind=\"text: $data.ErrorsCount, click: function () { showErrorsInfoBy($data); }\"></a>\n    </script>\n    \n    <script type=\"text/html\" id=\"passed-info-link\">\n        <a href=\"#\" \n           title=\"");
            output.Write(Statistics.PassedBriefings);
            // photo-template shows the image only when Evidence is truthy and a text notice
            // otherwise; raiting-template appends a percent sign to AverageAttemptCount, so 42
            // renders as "42%".
            output.Write("\" \n           data-bind=\"text: $data.PassedCount, click: function () { showPassedInfoBy($data); }\"></a>\n    </script>\n    \n    <script type=\"text/html\" id=\"photo-template\">\n        <!-- ko if: $data.Evidence -->\n        <div class=\"photo-container\"><img src=\"#\" alt=\"Фотография отсутствует\" data-bind=\"attr: { src: $data.Evidence }\"></div>\n        <!-- /ko -->\n        <!-- ko ifnot: $data.Evidence -->\n        <span>Фотография отсутствует</span>\n        <!-- /ko -->\n    </script>\n\n    <script type=\"text/html\" id=\"raiting-template\">\n        <span data-bind=\"text: $data.AverageAttemptCount() + '%' \"></span>\n    </script>\n    \n");
        }

        /// <summary>
        /// Writes the two hidden detail dialogs, each holding a client table that is filled later
        /// by setRows, not by its own request.
        /// </summary>
        private void RenderDialogs(HtmlTextWriter output)
        {
            output.Write("    <div id=\"errors-info-dialog\">\n        <h1 id=\"errors-info-dialog-title\"></h1>\n        ");

            // Sorting and paging are off and no SelectUrl is given, because rows arrive all at
            // once from showErrorsInfoBy.
            var errorsOptions = new TableOptions
            {
                OmitTemplates = true,
                DeferredInitializationScriptRendering = true,
                Sorting = false,
                Paging = false,
                Columns = new[]
                {
                    new ColumnOptions("QuestionText", Statistics.Question, null, true),
                    new ColumnOptions("ErrorsCount", Statistics.MistakesCount, null, true)
                }
            };
            // The id errors-info-table is what showErrorsInfoBy uses to reach the table's view
            // model through jQuery data.
            TableHelpers.Table(Html, errorsOptions, new { id = "errors-info-table" });

            output.Write("</div>\n    \n    ");
            // Initialization is deferred in the options, so the init script is requested here
            // explicitly, after the dialog's closing div.
            TableHelpers.TableInitializationScript(Html, "errors-info-table");
            output.Write("<div id=\"passed-info-dialog\">\n        <h1 id=\"passed-info-dialog-title\"></h1>\n        ");

            // Passed-briefings table configured like the errors table; its Evidence column renders
            // through photo-template.
            var passedOptions = new TableOptions
            {
                OmitTemplates = true,
                DeferredInitializationScriptRendering = true,
                Sorting = false,
                Paging = false,
                Columns = new[]
                {
                    new ColumnOptions("TestPassedDate", Statistics.Date, null, true),
                    new ColumnOptions("Evidence", Statistics.Evidence, null, true) { TemplateId = "photo-template" },
                    new ColumnOptions("AttemptCount", Statistics.AttemptCount, null, true),
                    new ColumnOptions("BriefingName", Statistics.BriefingName, null, true)
                }
            };
            // The id passed-info-table is what showPassedInfoBy uses to reach the table's view
            // model.
            TableHelpers.Table(Html, passedOptions, new { id = "passed-info-table" });

            output.Write("</div>\n    \n    ");
            // Emits the deferred initialization script for the passed table, after its dialog div
            // is closed.
            TableHelpers.TableInitializationScript(Html, "passed-info-table");
        }

        /// <summary>
        /// Writes an immediate script that sets up both dialogs as closed modals and defines the
        /// global helpers used by the templates and the CSV handler.
        /// </summary>
        private void RenderDialogScript(HtmlTextWriter output)
        {
            // The dialog titles and the Close button caption are localized strings placed inside
            // single-quoted JavaScript literals.
            output.Write("<script type=\"text/javascript\">\n        $('#errors-info-dialog').olimpdialog({\n            autoOpen: false,\n            draggable: false,\n            resizable: false,\n            modal: true,\n            width: '60%',\n            title: '");
            output.Write(Statistics.Top10WrongAnsweredQuestions);
            output.Write("',\n            buttons: {\n                '");
            output.Write(PlatformShared.Close);
            output.Write("': function() {\n                     $(this).olimpdialog('close');\n                }\n            }\n        });\n\n        $('#passed-info-dialog').olimpdialog({\n            autoOpen: false,\n            draggable: false,\n            resizable: false,\n            modal: true,\n            width: '60%',\n            title: '");
            output.Write(Statistics.PassedBriefings);
            output.Write("',\n            buttons: {\n                '");
            output.Write(PlatformShared.Close);
            // addSortDataToRequest copies the main table's current sort name and direction onto
            // the request object; the CSV download uses it so the file keeps the on-screen order.
            output.Write("': function() {\n                    $(this).olimpdialog('close');\n                }\n            }\n        });\n\n        function addSortDataToRequest(data) {\n            var vm = ko.dataFor($(\"#answer-statistics-table\")[0])\n\n            data.SortColumn = vm.sorting().name;\n            data.SortAsc = vm.sorting().asc;\n            return data;\n        }\n\n        window.showErrorsInfoBy = function ($data) {\n            const viewModel = ko.dataFor($(\"#filter-block\")[0]);\n            viewModel.deserializeFilterData(window.location.hash);\n\n            var filterViewModel = viewModel.filterData,\n                request = {\n                    WorkerId: $data.WorkerId(),\n                    DateStart: filterViewModel.DateStart(),\n                    DateEnd: filterViewModel.DateEnd(),\n                    ShowPreshiftBriefings: filterViewModel.ShowPreshiftBriefings(),\n                    ShowWorkplaceBriefings: filterViewModel.ShowWorkplaceBriefings()\n                };\n\n            $.post('");
            output.Write(Url.Action("GetWorkerWrongAnsweredStatistics"));
            // showErrorsInfoBy first rereads the filter from the hash, so the dialog uses the
            // submitted dates and briefing flags rather than unsubmitted edits; it posts them with
            // the row's WorkerId, fills the table, sets the worker name as title and opens the
            // dialog.
            output.Write("', request, function (response) {\n                $('#errors-info-table').data('viewModel').setRows(response);\n                $('#errors-info-dialog-title').text($data.WorkerFullName());\n                $('#errors-info-dialog').olimpdialog('open');\n            }, 'json');\n        };\n\n        window.showPassedInfoBy = function ($data) {\n            const viewModel = ko.dataFor($(\"#filter-block\")[0]);\n            viewModel.deserializeFilterData(window.location.hash);\n\n            var filterViewModel = viewModel.filterData,\n                request = {\n                    WorkerId: $data.WorkerId(),\n                    DateStart: filterViewModel.DateStart(),\n                    DateEnd: filterViewModel.DateEnd(),\n                    ShowPreshiftBriefings: filterViewModel.ShowPreshiftBriefings(),\n                    ShowWorkplaceBriefings: filterViewModel.ShowWorkplaceBriefings()\n                };\n\n            $.post('");
            output.Write(Url.Action("GetWorkerPassedStatistics"));
            // showPassedInfoBy follows the same steps against GetWorkerPassedStatistics and the
            // passed dialog.
            output.Write("', request, function (response) {\n                $('#passed-info-table').data('viewModel').setRows(response);\n                $('#passed-info-dialog-title').text($data.WorkerFullName());\n                $('#passed-info-dialog').olimpdialog('open');\n            }, 'json');\n        };\n    </script>\n    \n");
        }

        /// <summary>
        /// Writes the main statistics table, one row per worker, loaded from GetWorkersStatistics.
        /// </summary>
        private void RenderStatisticsTable(HtmlTextWriter output)
        {
            output.Write("\t<div class=\"block\">\n\t\t");

            // Rows sort by error count, highest first, by default; ManualLoad is set, and the page
            // script calls load itself once the filter from the hash is applied.
            var options = new TableOptions
            {
                SelectUrl = Url.Action("GetWorkersStatistics"),
                DefaultSortColumn = "ErrorsCount",
                DefaultSortAsc = false,
                ManualLoad = true,
                Columns = new[]
                {
                    new ColumnOptions("WorkerFullName", Statistics.Worker, null, true),
                    new ColumnOptions("Profession", Statistics.Profession, null, false),
                    new ColumnOptions("ErrorsCount", Statistics.MistakesCount, null, true) { TemplateId = "errors-info-link" },
                    new ColumnOptions("AttemptCount", Statistics.AttemptCount, null, true),
                    new ColumnOptions("PassedCount", Statistics.PassedCount, null, true) { TemplateId = "passed-info-link" },
                    new ColumnOptions("AverageAttemptCount", Statistics.AverageAttemptCount, null, true) { TemplateId = "raiting-template" }
                }
            };
            // The id answer-statistics-table is read by addSortDataToRequest and by the page
            // script to get the table's view model.
            TableHelpers.Table(Html, options, new { id = "answer-statistics-table" });

            output.Write("</div>\n\n");
        }

        /// <summary>
        /// Writes the document-ready script that builds the filter model, restores state from the
        /// hash and cookie, wires the CSV download and the multiselects, and does the first load.
        /// </summary>
        private void RenderPageScript(HtmlTextWriter output)
        {
            // The default range runs from one month before today to one month after it; AddMonths
            // clamps the day, so the 31st becomes the last day of a shorter month.
            DateTime dateStart = DateTime.Today.AddMonths(-1);
            // Counted from dateStart, not from today, so the end is two months after the start.
            DateTime dateEnd = dateStart.AddMonths(2);
            // bool.ToString gives "True" or "False"; lowering it gives the JavaScript literals
            // true or false written into ko.observable(...).
            string showPreshift = Model.ShowPreshiftBriefings.ToString().ToLower();
            string showWorkplace = Model.ShowWorkplaceBriefings.ToString().ToLower();
            // Global users get an empty work shift, so no shift is preselected; otherwise the
            // model's shift id is used as the default.
            string workShiftId = !Model.IsGlobal ? Model.WorkShiftId.ToString() : string.Empty;

            // downloadCsvRun blocks a second request while one is running; submitFilterData runs
            // first so the table and hash match the filter sent with the CSV request.
            output.Write("    <script type=\"text/javascript\">\n        \n\n        $(function () {\n            var downloadCsvRun = false;\n\n            $(\"#download-workers-statistics-csv\").off().on(\"click\", function () {\n                if (downloadCsvRun)\n                    return;\n\n                downloadCsvRun = true;\n                $.Calvanex.showLoader();\n                var $self = $(this);\n                $self.attr('disabled', true);\n                var viewModel = ko.dataFor($(\"#filter-block\")[0]);\n                viewModel.deserializeFilterData(window.location.hash);\n                viewModel.submitFilterData();\n                $.ajax({\n                    type: 'GET',\n                    url: '");
            output.Write(Url.Action("DownloadWorkersStatisticsCSV"));
            // The complete callback runs on success and on failure, so the loader, the disabled
            // link and the guard flag are always reset.
            output.Write("?'\n                        + convertToRequestFormData(addSortDataToRequest(ko.toJS(viewModel.filterData))),\n                    contentType: \"text/csv; charset=utf-8\",\n                    success: function (data) {\n                        downloadCSV(data, 'workers-statistics.csv');\n                    },\n                    complete: function () {\n                        $.Calvanex.hideLoader();\n                        $self.removeAttr(\"disabled\");\n                        downloadCsvRun = false;\n                    }\n                });\n            });\n\n\n            var searchFullNames = $('#search-full-names'),\n                separator = '");
            // The list separator joins and splits the full-name and subdivision lists throughout
            // the script, and it must not be a comma, since commas split the hash fields.
            output.Write(Model.ListSeparator);
            output.Write("';\n\n            searchFullNames.multiselect({\n                minLength: 2,\n                url: '");
            output.Write(Url.Action("LookupWorkerFullNames", "Worker"));
            // The name search needs at least two typed characters before it queries
            // LookupWorkerFullNames on the Worker controller.
            output.Write("',\n                separator: separator,\n                createOnEnter: false,\n                enableDropdown: false,\n                additionalLoadingData: {\n                    isAllWorker: false\n                }\n            });\n\n            var subdivisonFilterList = $('#subdivison-filter-list');\n            subdivisonFilterList.multiselect({\n                separator: separator,\n                createOnEnter: false,\n                selectWithFilter: true\n            });\n            var subdivisonFilterMultiselect = subdivisonFilterList.data('multiselect');\n\n            var workerFullNamesSearchMultiselect = searchFullNames.data('multiselect');\n\n            var block = $('#filter-block'),\n                tableModel = $('#answer-statistics-table').data('viewModel'),\n                viewModel = {\n                    filterData: {\n                        DateStart: ko.observable('");
            output.Write(dateStart.ToShortDateString());
            output.Write("'),\n                        DateEnd: ko.observable('");
            output.Write(dateEnd.ToShortDateString());
            output.Write("'),\n                        FullNames: ko.observable(),\n                        SubdivisionsList: '',\n                        ShowPreshiftBriefings: ko.observable(");
            output.Write(showPreshift);
            output.Write("),\n                        ShowWorkplaceBriefings: ko.observable(");
            output.Write(showWorkplace);
            output.Write("),\n                        IsGlobal: ko.observable(");
            output.Write(Model.IsGlobal.ToString().ToLower());
            output.Write("),\n                        WorkShiftId: ko.observable('");
            output.Write(workShiftId);
            // The hash holds eight comma-joined fields in a fixed order: start, end, names,
            // subdivisions, preshift, workplace, shift, profession. serializeFilterData and
            // deserializeFilterData index them the same way, and a non-empty subdivisions cookie
            // overrides the hash value. An empty hash or "#" applies only the cookie.
            output.Write("'),\n                        ProfessionId: ko.observable()\n                    },\n                    serializeFilterData: function () {\n                        var subdivisionFilterData = this.filterData.SubdivisionsList;\n                        if (subdivisonFilterList.length > 0)\n                            subdivisionFilterData = subdivisonFilterList.val() ? subdivisonFilterList.val().join(separator) : '';\n\n                        return [\n                            this.filterData.DateStart(),\n                            this.filterData.DateEnd(),\n                            this.filterData.FullNames(),\n                            this.filterData.SubdivisionsList = subdivisionFilterData,\n                            this.filterData.ShowPreshiftBriefings(),\n                            this.filterData.ShowWorkplaceBriefings(),\n                            this.filterData.WorkShiftId(),\n                            this.filterData.ProfessionId()\n                        ].join(',');\n                    },\n                    deserializeFilterData: function (hash) {\n                        var subdivisionsCookie = $.Calvanex.getCookie('subdivisionsList');\n\n                        if (!hash || hash == '#') {\n                            if (subdivisionsCookie !== \"\") {\n                                this.filterData.SubdivisionsList = subdivisionsCookie;\n                                this.updateSubdivisionsfilters();\n                            }\n\n                            return;\n                        }\n                        workerFullNamesSearchMultiselect.clear();\n                        var parts = hash.substring(1).split(',');\n\n                        this.filterData.DateStart(parts[0]);\n                        this.filterData.DateEnd(parts[1]);\n\n                        var fullNames = decodeURI(parts[2]).split(separator).filter(function (e) {\n                            return e.trim() !== '';\n                        });\n\n                        fullNames.forEach(function (e) {\n                            workerFullNamesSearchMultiselect.createSelectedListElementForInput({ label: e, value: e, optionValue: e });\n                        });\n\n                        this.filterData.SubdivisionsList = decodeURIComponent(parts[3]);\n                        this.filterData.ShowPreshiftBriefings((parts[4] === \"true\"));\n                        this.filterData.ShowWorkplaceBriefings((parts[5] === \"true\"));\n                        this.filterData.WorkShiftId(parts[6]);\n                        this.filterData.ProfessionId(parts[7]);\n\n                        if (subdivisionsCookie !== \"\") {\n                            this.filterData.SubdivisionsList = subdivisionsCookie;\n                        }\n\n                        this.updateSubdivisionsfilters();\n                    },\n                    updateSubdivisionsfilters: function () {\n                        var subdividionsList = this.filterData.SubdivisionsList.split(separator);\n\n                        var allSubdivisions = '");
            // Writes every subdivision value joined by a caret into a string literal that the
            // script then splits by the list separator.
            output.Write(string.Join("^", Model.AllSubdivisions.Select(item => item.Value).ToArray()));
            // updateSubdivisionsfilters keeps only known subdivision ids; with [a, b, x] against
            // [a, b, c] it keeps [a, b], and if none match it keeps the whole list.
            // submitFilterData saves the subdivisions cookie for 365 days, loads the table and
            // writes the hash.
            output.Write("'.split(separator);\n\n                        if (allSubdivisions && allSubdivisions.length > 0) {\n                            var newSubdividionsList = [];\n\n                            for (var i = 0; i < subdividionsList.length; i++) {\n                                if ((allSubdivisions.indexOf(subdividionsList[i]) > -1)) {\n                                    newSubdividionsList.push(subdividionsList[i]);\n                                }\n                            }\n\n                            if (newSubdividionsList.length > 0) {\n                                subdividionsList = newSubdividionsList;\n                            }\n                        }\n\n                        if (subdivisonFilterList.length > 0) {\n                            subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);\n                        }\n                    },\n                    submitFilterData: function () {\n                        this.filterData.FullNames(workerFullNamesSearchMultiselect.getAllSelectedElementsAsPlainTextWithSeporators());\n                        var filterData = this.serializeFilterData();\n                        $.Calvanex.setCookie('subdivisionsList', this.filterData.SubdivisionsList, 365);\n                        tableModel.requestData(ko.toJS(this.filterData));\n                        window.location.hash = filterData;\n                    },\n                    resetFilterData: function () {\n                        this.filterData.DateStart('");
            output.Write(dateStart.ToShortDateString());
            output.Write("');\n                        this.filterData.DateEnd('");
            output.Write(dateEnd.ToShortDateString());
            output.Write("');\n\n                        this.filterData.SubdivisionsList = '';\n                        var subdividionsList = this.filterData.SubdivisionsList.split(separator);\n                        if (subdivisonFilterList.length > 0)\n                            subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);\n\n                        this.filterData.ShowPreshiftBriefings(");
            output.Write(showPreshift);
            output.Write(");\n                        this.filterData.ShowWorkplaceBriefings(");
            output.Write(showWorkplace);
            output.Write(");\n                        this.filterData.WorkShiftId('");
            output.Write(workShiftId);
            // resetFilterData restores the server defaults written above, clears the subdivision
            // and name selections, and submits, so the table, cookie and hash all reflect the
            // reset.
            output.Write("');\n                        this.filterData.ProfessionId('');\n                        workerFullNamesSearchMultiselect.clear();\n                        this.submitFilterData();\n                    },\n                    expanded: ko.observable(false),\n                    toggleCollapse: function () {\n                        this.expanded(!this.expanded());\n                        return false;\n                    }\n                };\n\n            viewModel.toggleLinkText = ko.computed(function () {\n                return this.expanded() ? '");
            output.Write(Statistics.Hide);
            output.Write("' : '");
            output.Write(Statistics.Show);
            // Order at startup: restore from the hash, attach the datepickers, apply bindings,
            // submit so the hash and cookie are written, then call load on the table.
            output.Write("';\n            }, viewModel);\n\n            viewModel.deserializeFilterData(decodeURIComponent(window.location.hash));\n\n            block.find('#dateBegin, #dateEnd').datepicker({ changeMonth: true, changeYear: true });\n\n            $('button').olimpbutton();\n\n            ko.applyBindings(viewModel, block[0]);\n\n            viewModel.submitFilterData();\n\n            tableModel.load();\n        });\n    </script>\n");
        }
    }
}
