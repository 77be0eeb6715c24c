/*
 * Renders the question statistics page inside the master page: a collapsible filter form, a table
 * of per-question mistake counts filled over AJAX, and a CSV download link. RenderContent writes
 * the markup plus an inline script whose Knockout view model holds the filter state. The script
 * stores that state in the URL hash as eight comma-joined fields, keeps the chosen subdivisions in
 * a cookie, and uses model values and today's date as the initial and reset defaults. When the
 * page is ready the script restores filters from the hash, binds the form, hands the filter to the
 * table and only then loads it, because the table is set to load manually.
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
    using Calvanex.UI.Helpers;

    /// <summary>
    /// The view model supplies the dropdown lists, the list separator and the default Top N,
    /// briefing and work-shift values that are written into the script.
    /// </summary>
    public class QuestionsStatisticsPage : ViewPage<QuestionsStatisticsViewModel>
    {
        public QuestionsStatisticsPage()
        {
            AppRelativeVirtualPath = "~/Views/AnswerStatistics/QuestionsStatistics.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/Register.master";
            InitializeCulture();
            // Each template builder calls back into cssBlock or contentBlock when its placeholder
            // is built; the two placeholder names must match ContentPlaceHolder ids in the master
            // page.
            AddContentTemplate("Calvanex_Register_Css", new CompiledTemplateBuilder(cssBlock));
            AddContentTemplate("Calvanex_Register_Content", new CompiledTemplateBuilder(contentBlock));
        }

        /// <summary>
        /// The container gets a render delegate instead of child controls, so RenderContent writes
        /// the whole body straight to the output when the placeholder renders.
        /// </summary>
        private void contentBlock(Control container)
        {
            container.SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// Writes the form, templates, table and script in document order. Ids written here
        /// (filter-block, subdivison-filter-list, dateBegin, dateEnd, the download link and the
        /// table id) are looked up by the script further down, so renaming one means changing both
        /// places.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write(@"
    <div id=""filter-block"">
        <h1>");
            output.Write(Statistics.Filter);
            // The heading link takes its text from toggleLinkText and its click from
            // toggleCollapse. The form table is visible only while expanded is true, and expanded
            // starts false, so the filter opens collapsed.
            output.Write(@" (<a href=""#"" class=""link-button"" data-bind=""text: toggleLinkText, click: toggleCollapse""></a>)</h1>
        <div class=""block"">
            <table class=""form-table"" data-bind=""visible: expanded"">
                <tr class=""first"">
                    <th>");
            output.Write(Statistics.Profession);
            output.Write(@"</th>
                    <td>
                        ");
            // The All option label produces an empty value, which is what resetFilterData sets
            // ProfessionId back to.
            output.Write(Html.DropDownListFor(m => m.ProfessionId, Model.AllProfessions, Statistics.All,
                new Dictionary<string, object> { { "data-bind", "value: filterData.ProfessionId" } }));
            output.Write(@"
                    </td>
                </tr>
                <tr>
                    <th>");
            output.Write(Statistics.Subdivision);
            output.Write(@"</th>
                    <td>
                        ");
            // The subdivision list has no Knockout binding. It is a multi-select run by the
            // multiselect plugin: the script reads its selection with val() when serializing and
            // sets it through refreshSelectWthValuesArray.
            output.Write(Html.DropDownListFor(m => m.SubdivisionId, Model.AllSubdivisions, new Dictionary<string, object> { { "multiple", "true" }, { "id", "subdivison-filter-list" } }));
            output.Write(@"
                    </td>
                </tr>
                <tr>
                    <th>");
            output.Write(Statistics.WorkShift);
            output.Write(@"</th>
                    <td>
                        ");
            // Bound like profession. When the model is global the script starts this value empty,
            // which selects All.
            output.Write(Html.DropDownListFor(m => m.WorkShiftId, Model.AllWorkShifts, Statistics.All,
                new Dictionary<string, object> { { "data-bind", "value: filterData.WorkShiftId" } }));
            output.Write(@"
                    </td>
                </tr>
                <tr>
                    <th>");
            output.Write(Statistics.DateFilter);
            // Both inputs become datepickers in the script. Their text is kept exactly as typed or
            // picked, and that text goes into the hash and the request.
            output.Write(@"</th>
                    <td class=""date-span"">
                        <span>с</span>
                        <input id=""dateBegin"" type=""text"" data-bind=""value: filterData.DateStart"" />
                        <span>по</span>
                        <input id=""dateEnd"" type=""text"" data-bind=""value: filterData.DateEnd"" />
                    </td>
                </tr>
                <tr>
                    <th>");
            output.Write(Statistics.BriefingType);
            // Each briefing checkbox maps to a boolean observable. When the value is restored from
            // the hash, only the exact text true counts as checked.
            output.Write(@"</th>
                    <td class=""checkbox"">
                        <input id=""show-p-briefings"" type=""checkbox"" data-bind=""checked: filterData.ShowPreshiftBriefings"" />
                        <label for=""show-p-briefings"" style=""margin-right: 20px;"">");
            output.Write(Statistics.PreshiftBriefing);
            output.Write(@"</label>
                        
                        <input id=""show-w-briefings"" type=""checkbox"" data-bind=""checked: filterData.ShowWorkplaceBriefings"" />
                        <label for=""show-w-briefings"" style=""margin-right: 20px;"">");
            output.Write(Statistics.WorkplaceBriefing);
            output.Write(@"</label>
                    </td>
                </tr>	
                <tr>
                    <th class=""checkbox-header"">");
            output.Write(Statistics.Top);
            output.Write(@"</th>
                    <td class=""checkbox"">
                        <table id=""top-n-table"">
                            <tr>
                                <th>10:</th>
                                <td>
                                    ");
            // The radio values are 10, 50 and 100. The script keeps TopN as a string so the
            // checked binding matches a radio value, which is why the server snaps the model's
            // TopN to one of these three.
            output.Write(Html.RadioButtonFor(m => m.TopN, 10, new Dictionary<string, object> { { "id", "Top_10" }, { "data-bind", "checked: filterData.TopN" } }));
            output.Write(@"
                                </td>
                            </tr>
                            <tr>
                                <th>50:</th>
                                <td>
                                    ");
            output.Write(Html.RadioButtonFor(m => m.TopN, 50, new Dictionary<string, object> { { "id", "Top_50" }, { "data-bind", "checked: filterData.TopN" } }));
            output.Write(@"
                                </td>
                            </tr>
                            <tr>
                                <th>100:</th>
                                <td>
                                    ");
            output.Write(Html.RadioButtonFor(m => m.TopN, 100, new Dictionary<string, object> { { "id", "Top_100" }, { "data-bind", "checked: filterData.TopN" } }));
            output.Write(@"
                                </td>
                            </tr>
                        </table>
                    </td>
                </tr>
                <tr class=""last"">
                    <td colspan=""2"">
                        <button type=""button"" data-bind=""click: submitFilterData"">");
            // Submit serializes the filter, updates the cookie and hash, and asks the table for
            // data. Clear restores the page-load defaults and then submits as well.
            output.Write(Statistics.Submit);
            output.Write(@"</button>
                        <button type=""button"" data-bind=""click: resetFilterData"">");
            output.Write(Statistics.Clear);
            output.Write(@"</button>
                    </td>
                </tr>
            </table>
        </div>
    </div>

    <div class=""header-block"">
        <h1>");
            output.Write(Statistics.QuestionStatistics);
            output.Write(@"</h1> 
        <a href=""#"" id=""download-questions-statistics-cvs"">");
            // The script attaches the CSV click handler through this link's id.
            output.Write(Statistics.DownloadCSV);
            // The three text/html blocks written next are Knockout cell templates. An instruction
            // entry is a JSON string read by parseInstructionsInfo: with no item numbers it links
            // the code alone, with one it passes that number as instructionSetName, and with more
            // it shows the code followed by comma-separated links numbered 1, 2 and so on.
            // Briefings appear one per line, and Rating gets a percent sign.
            output.Write(@"</a>
    </div>

    <script type=""text/html"" id=""included-instruction-links"">
        <!-- ko if: !!$data.IncludedInInstruction -->
            <!-- ko foreach: $data.IncludedInInstruction -->
                <!-- ko with: parseInstructionsInfo($data) -->
                     <!-- ko if: !$data.InstructionItemNumbers || $data.InstructionItemNumbers.length === 0 -->
                    <a data-bind=""attr: { href: generateInstructionLink($data.InstructionCode) }, text: $data.InstructionCode""></a>
                    <!-- /ko -->

                    <!-- ko if: $data.InstructionItemNumbers && $data.InstructionItemNumbers.length === 1 -->
                    <a data-bind=""attr: { href: generateInstructionLink($data.InstructionCode, $data.InstructionItemNumbers[0]) }, text: $data.InstructionCode""></a>
                    <!-- /ko -->

                    <!-- ko if: $data.InstructionItemNumbers && $data.InstructionItemNumbers.length > 1 -->
                        <span data-bind=""if: InstructionCode, text: InstructionCode""></span> (<!-- ko foreach: $data.InstructionItemNumbers -->
                        <a class=""instruction-link"" data-bind=""attr: { href: generateInstructionLink($parent.InstructionCode, $data) }, text:$index() + 1""></a>
                        <!-- ko if: $index() + 1 <$parent.InstructionItemNumbers.length -->,<!-- /ko -->
                    <!-- /ko -->)<!-- /ko -->
                <!-- /ko -->
                <!-- ko if: $index() + 1 <$parent.IncludedInInstruction().length -->
                    <br/>
                <!-- /ko -->
            <!-- /ko -->
        <!-- /ko -->
    </script>

    <script type=""text/html"" id=""included-briefings"">
        <!-- ko if: !!$data.IncludedInBriefings -->
            <!-- ko foreach: IncludedInBriefings -->
            <span data-bind=""text:$data""> </span>
            <!-- ko if: $index() + 1 <$parent.IncludedInBriefings().length --><br/><!-- /ko -->
            <!-- /ko -->
        <!-- /ko -->
    </script>
    
    <script type=""text/html"" id=""raiting-template"">
        <span data-bind=""text: $data.Rating() + '%' ""></span>
    </script>

    <div class=""block"">
        ");
            // ManualLoad means nothing is fetched until the script calls requestData and load. The
            // default sort is MistakesCount descending. Three columns render through the templates
            // above, matched by TemplateId.
            Html.Table(
                new TableOptions
                    {
                        SelectUrl = Url.Action("GetQuestionsStatistics"),
                        DefaultSortColumn = "MistakesCount",
                        DefaultSortAsc = false,
                        ManualLoad = true,
                        Columns = new[]
                            {
                                new ColumnOptions("QuestionName", Statistics.QuestionName, null, true),
                                new ColumnOptions("MistakesCount", Statistics.TotalMistakesCount, null, true),
                                new ColumnOptions("IncludedInBriefings", Statistics.ContainsInBriefings, null, false) { TemplateId = "included-briefings" },
                                new ColumnOptions("IncludedInInstruction", Statistics.ContainsInInstructions, null, false) { TemplateId = "included-instruction-links" },
                                new ColumnOptions("Rating", Statistics.Rating, null, true) { TemplateId = "raiting-template" },
                                new ColumnOptions("TotalAttemptsCount", Statistics.TotalAttemptsCount, null, false)
                            }
                    },
                new
                {
                    id = "questions-statistics-table"
                });
            output.Write(@"</div>
    <script type=""text/javascript"">
        ");
            // dateTo adds two months to dateFrom, so the default span runs from a month before
            // today to a month after it. ToShortDateString formats both with the current thread
            // culture.
            var dateFrom = DateTime.Today.AddMonths(-1);
            var dateTo = dateFrom.AddMonths(2);
            // The helpers written next are globals used by the templates and the CSV handler.
            // addSortDataToRequest copies the table's current sort name and direction onto a
            // request object. parseInstructionsInfo turns a missing InstructionItemNumbers into
            // null. generateInstructionLink URL-encodes the code and adds instructionSetName only
            // when one is given.
            output.Write(@"

        function addSortDataToRequest(data) {
            var vm = ko.dataFor($(""#questions-statistics-table"")[0]);
            data.SortColumn = vm.sorting().name;
            data.SortAsc = vm.sorting().asc;
            return data;
        }

        function parseInstructionsInfo(instructionInfoToParse) {
            var info = JSON.parse(instructionInfoToParse);
            if (!info.InstructionItemNumbers) info.InstructionItemNumbers = null;
            return info;
        }

        function generateInstructionLink(code, setName) {
            return '/Admin/ShowInstructionAdmin/WithAuthByName?instructionName=' + encodeURIComponent(code) + (setName ? '&instructionSetName=' + encodeURIComponent(setName) : '');
        }

        $(function () {
            var downloadCsvRun = false;

            $(""#download-questions-statistics-cvs"").off().on(""click"", function () {
                if (downloadCsvRun)
                    return;

                downloadCsvRun = true;
                $.Calvanex.showLoader();
                var $self = $(this);
                $self.attr('disabled', true);
                var viewModel = ko.dataFor($(""#filter-block"")[0]);
                viewModel.deserializeFilterData(window.location.hash);
                viewModel.submitFilterData();
                $.ajax({
                    type: 'GET',
                    url: '");
            // The downloadCsvRun flag makes a second click do nothing while a request is pending.
            // The handler first restores the filter from the hash and resubmits it, so the table
            // and the file share one filter. It then sends a GET to this action with the filter
            // and sort fields in the query. The complete callback runs on success or failure,
            // hides the loader and clears the flag.
            output.Write(Url.Action("DownloadQuestionsStatisticsCSV"));
            output.Write(@"?'
                        + convertToRequestFormData(addSortDataToRequest(ko.toJS(viewModel.filterData))),
                    contentType: ""text/csv; charset=utf-8"",
                    success: function (data) {
                        downloadCSV(data, 'QuestionStatistics.csv');
                    },
                    complete: function () {
                        $.Calvanex.hideLoader();
                        $self.removeAttr(""disabled"");
                        downloadCsvRun = false;
                    }
                });
            });

            var subdivisonFilterList = $('#subdivison-filter-list');
            subdivisonFilterList.multiselect({
                separator: '");
            // The same ListSeparator value is given to the multiselect plugin and used by the
            // script to join and split subdivision values, so the stored list, the cookie and the
            // hash field all use it.
            output.Write(Model.ListSeparator);
            output.Write(@"',
                createOnEnter: false,
                selectWithFilter: true
            });
            var subdivisonFilterMultiselect = subdivisonFilterList.data('multiselect');

            var block = $('#filter-block'),
            tableModel = $('#questions-statistics-table').data('viewModel'),
            separator = '");
            output.Write(Model.ListSeparator);
            output.Write(@"',
            viewModel = {
                filterData: {
                    DateStart: ko.observable('");
            // These initial dates are the server defaults; deserializeFilterData may overwrite
            // them from the hash right afterwards.
            output.Write(dateFrom.ToShortDateString());
            output.Write(@"'),
                    DateEnd: ko.observable('");
            output.Write(dateTo.ToShortDateString());
            output.Write(@"'),
                    ProfessionId: ko.observable(),
                    SubdivisionsList: '',
                    TopN: ko.observable('");
            // Snaps TopN to a radio value: above 50 gives 100, above 10 up to 50 gives 50, and
            // anything else, including zero or a negative number, gives 10. For example, 30
            // becomes 50 and 51 becomes 100.
            output.Write(Model.TopN > 10 ? (Model.TopN > 50 ? 100 : 50) : 10);
            output.Write(@"'),
                    ShowPreshiftBriefings: ko.observable(");
            // bool.ToString gives True or False; lowering it yields the JavaScript literals true
            // and false.
            output.Write(Model.ShowPreshiftBriefings.ToString().ToLower());
            output.Write(@"),
                    ShowWorkplaceBriefings: ko.observable(");
            output.Write(Model.ShowWorkplaceBriefings.ToString().ToLower());
            output.Write(@"),
                    IsGlobal: ko.observable(");
            output.Write(Model.IsGlobal.ToString().ToLower());
            output.Write(@"),
                    WorkShiftId: ko.observable('");
            // A global model gets an empty work shift, matching the All option; otherwise the
            // model's shift id is preselected.
            output.Write(!Model.IsGlobal ? Model.WorkShiftId.ToString() : string.Empty);
            // serializeFilterData joins eight fields in a fixed order: start, end, profession,
            // subdivisions, TopN, the two briefing flags and work shift. deserializeFilterData
            // reads them back by position 0 to 7, so the two must change together. Serializing
            // also copies the multiselect's selection into SubdivisionsList, a plain string: with
            // 3 and 7 selected and a ';' separator it becomes '3;7'. A non-empty subdivisionsList
            // cookie overrides the hash's subdivisions, and an empty hash applies only that
            // cookie.
            output.Write(@"')
                },
                serializeFilterData: function () {
                    var subdivisionFilterData = this.filterData.SubdivisionsList;
                    if (subdivisonFilterList.length > 0)
                        subdivisionFilterData = subdivisonFilterList.val() ? subdivisonFilterList.val().join(separator) : '';

                    return [this.filterData.DateStart(),
                            this.filterData.DateEnd(),
                            this.filterData.ProfessionId(),
                            this.filterData.SubdivisionsList = subdivisionFilterData,
                            this.filterData.TopN(),
                            this.filterData.ShowPreshiftBriefings(),
                            this.filterData.ShowWorkplaceBriefings(),
                            this.filterData.WorkShiftId()
                    ].join(',')
                },
                deserializeFilterData: function (hash) {
                    var subdivisionsCookie = $.Calvanex.getCookie('subdivisionsList');

                    if (!hash || hash == '#') {
                        if (subdivisionsCookie !== """") {
                            this.filterData.SubdivisionsList = subdivisionsCookie;
                            this.updateSubdivisionsfilters();
                        }

                        return;
                    };

                    var parts = hash.substring(1).split(','),
                        re = /true/i;

                    this.filterData.DateStart(parts[0]);
                    this.filterData.DateEnd(parts[1]);
                    this.filterData.ProfessionId(parts[2]);
                    this.filterData.SubdivisionsList = decodeURIComponent(parts[3]);
                    this.filterData.TopN(parts[4]);
                    this.filterData.ShowPreshiftBriefings((parts[5] === ""true""));
                    this.filterData.ShowWorkplaceBriefings((parts[6] === ""true""));
                    this.filterData.WorkShiftId(parts[7]);

                    if (subdivisionsCookie !== """") {
                        this.filterData.SubdivisionsList = subdivisionsCookie;
                    }

                    this.updateSubdivisionsfilters();
                },
                updateSubdivisionsfilters: function () {
                    var subdividionsList = this.filterData.SubdivisionsList.split(separator);

                    var allSubdivisions = '");
            // All subdivision values are joined with '^' into a JavaScript string literal.
            output.Write(String.Join("^", Model.AllSubdivisions.Select(e => e.Value).ToArray()));
            // updateSubdivisionsfilters keeps only the saved subdivisions that appear among all
            // values. If none match, the saved list is used unchanged; the result is then pushed
            // into the multiselect.
            output.Write(@"'.split(separator);

                    if (allSubdivisions && allSubdivisions.length > 0) {
                        var newSubdividionsList = [];

                        for (var i = 0; i < subdividionsList.length; i++) {
                            if ((allSubdivisions.indexOf(subdividionsList[i]) > -1)) {
                                newSubdividionsList.push(subdividionsList[i]);
                            }
                        }

                        if (newSubdividionsList.length > 0) {
                            subdividionsList = newSubdividionsList;
                        }
                    }

                    if (subdivisonFilterList.length > 0) {
                        subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);
                    }
                },
                submitFilterData: function () {
                    var filterData = this.serializeFilterData();
                    $.Calvanex.setCookie('subdivisionsList', this.filterData.SubdivisionsList, 365);
                    tableModel.requestData(ko.toJS(this.filterData));
                    window.location.hash = filterData;
                },
                resetFilterData: function () {
                    this.filterData.DateStart('");
            // submitFilterData serializes first, because that step copies the multiselect
            // selection into SubdivisionsList before it is saved in the cookie for 365 days. It
            // then sends a plain copy of filterData to the table and writes the string to the
            // hash. resetFilterData writes the same server defaults as the initial state, so Clear
            // returns to page-load values, not to the hash.
            output.Write(dateFrom.ToShortDateString());
            output.Write(@"');
                    this.filterData.DateEnd('");
            output.Write(dateTo.ToShortDateString());
            output.Write(@"');
                    this.filterData.ProfessionId('');

                    this.filterData.SubdivisionsList = '';
                    var subdividionsList = this.filterData.SubdivisionsList.split(separator);
                    if (subdivisonFilterList.length > 0)
                        subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);

                    this.filterData.TopN('");
            // Same TopN snapping as for the initial value.
            output.Write(Model.TopN > 10 ? (Model.TopN > 50 ? 100 : 50) : 10);
            output.Write(@"');
                    this.filterData.ShowPreshiftBriefings(");
            output.Write(Model.ShowPreshiftBriefings.ToString().ToLower());
            output.Write(@");
                    this.filterData.ShowWorkplaceBriefings(");
            output.Write(Model.ShowWorkplaceBriefings.ToString().ToLower());
            output.Write(@");
                    this.filterData.WorkShiftId('");
            output.Write(!Model.IsGlobal ? Model.WorkShiftId.ToString() : string.Empty);
            // Reset ends by submitting, so clearing also reloads the table, saves an empty
            // subdivision cookie and rewrites the hash.
            output.Write(@"');
                    this.submitFilterData();
                },
                expanded: ko.observable(false),
                toggleCollapse: function () {
                    this.expanded(!this.expanded());
                    return false;
                }
            };
            viewModel.toggleLinkText = ko.computed(function () {
                return this.expanded() ? '");
            // The computed is created with viewModel as its this, so it reads expanded and
            // switches between the Statistics Hide and Show texts.
            output.Write(Statistics.Hide);
            output.Write("' : '");
            output.Write(Statistics.Show);
            // Order matters here. Filters are restored from the decoded hash before bindings
            // apply, so the form shows the restored values. submitFilterData then hands the filter
            // to the table, and only after that does load run, which the manual-load option leaves
            // to this script.
            output.Write(@"';
            }, viewModel);
            
            viewModel.deserializeFilterData(decodeURIComponent(window.location.hash));

            block.find('#dateBegin, #dateEnd')
                .datepicker({ changeMonth: true, changeYear: true });

            $('button').olimpbutton();

            ko.applyBindings(viewModel, block[0]);

            viewModel.submitFilterData();

            tableModel.load();
        });
    </script>
");
        }

        /// <summary>
        /// Adds a style block to the CSS placeholder that removes borders, margins and padding from
        /// the Top N radio table and centers the Top header vertically.
        /// </summary>
        private void cssBlock(Control header)
        {
            header.Controls.Add(new LiteralControl(@"
    <style type=""text/css"">
        table#top-n-table, table#top-n-table * {
            border: none;
            margin: 0;
            padding: 0;
            vertical-align: middle;
        }

        .checkbox-header {
            vertical-align: middle !important;
        }
    </style>
"));
        }
    }
}
