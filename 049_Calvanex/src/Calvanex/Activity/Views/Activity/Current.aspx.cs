/*
 * Renders the page showing the current state of employees taking exams, placed in the Monitoring
 * master page. It fills two content placeholders: one holds a style rule; the other holds a search
 * form, a letter filter, an attempts table that reloads itself and the client script that joins
 * them. The constructor builds the list of file dependencies once and keeps it in static fields
 * shared by all instances. FrameworkInitialize then builds the control tree, registering
 * BuildCssContent and BuildMonitoringContent as content templates, and the latter hands rendering
 * to RenderMonitoringContent. The script written at the end looks up elements by ids written
 * earlier in the same output, such as search-form, alphabet and search-results.
 */
namespace Calvanex.Activity.Views.Activity {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    
    using Calvanex.Archive.ViewModels;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.I18N.Calvanex;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;
    
    using ViewModels;
    
    /// <summary>
    /// Страница, отображающая информацию по текущему состоянию сдающих экзамены сотрудников
    /// </summary>
    public class CurrentPage : CalvanexViewPage<ActivityCurrentViewModel>, IRequiresSessionState, IHttpHandler {
        /// <summary>
        /// Static flag set by the first constructor run, so the dependency list is built once per
        /// application domain and not on every request.
        /// </summary>
        private static bool initialized;
        private static object stringResource;
        /// <summary>
        /// Wrapped dependencies on the master page and this view. Every instance's
        /// FrameworkInitialize passes them to AddWrappedFileDependencies, so the constructor must
        /// have filled this field first.
        /// </summary>
        private static object fileDependencies;
        private static int autoHandlers;

        public CurrentPage() {
            // The second dependency entry repeats this virtual path, and the first repeats the
            // master path that BuildControlTree later assigns to MasterPageFile.
            AppRelativeVirtualPath = "~/Views/Activity/Current.aspx";
            if (!initialized) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Monitoring.master";
                dependencies[1] = "~/Views/Activity/Current.aspx";
                // Dependencies are wrapped only once; later instances skip this block and reuse
                // the stored value.
                fileDependencies = GetWrappedFileDependencies(dependencies);
                initialized = true;
            }
        }

        /// <summary>
        /// The getter and setter use a static field, so a value set through one instance is seen by
        /// all instances of this page.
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
                return Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// A direct cast, so an InvalidCastException is thrown if the request profile is not a
        /// DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return (DefaultProfile)Context.Profile;
            }
        }

        /// <summary>
        /// MasterPageFile is assigned before any content template is added. The two template ids
        /// must match placeholder ids in the master page for their content to appear.
        /// </summary>
        private void BuildControlTree(CurrentPage page) {
            MasterPageFile = "/Views/Shared/Monitoring.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Monitoring_Css", new CompiledTemplateBuilder(BuildCssContent));
            IParserAccessor parser = page;
            // The literal whitespace between the two content blocks is added to the page itself
            // and not to either template.
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Monitoring_Content", new CompiledTemplateBuilder(BuildMonitoringContent));
        }

        /// <summary>
        /// Метод рендеринг дочерних HTML-элементов страницы
        /// </summary>
        /// <param name="container">Рендерингуемый элемент</param>
        /// <remarks>ИД - Calvanex_Monitoring_Css</remarks>
        private void BuildCssContent(Control container) {
            IParserAccessor parser = container;
            // Adds one literal with a rule that hides anything marked hide-elements. The group
            // dialog wrapper stays hidden by it until the group button's click handler removes
            // that class.
            parser.AddParsedSubObject(new LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n"));
        }

        /// <summary>
        /// Метод рендеринг дочерних HTML-элементов страницы
        /// </summary>
        /// <param name="output">Поток вывода разметки</param>
        /// <param name="parameterContainer">Рендерингуемый элемент</param>
        /// <remarks>ИД - Calvanex_Monitoring_Content</remarks>
        private void RenderMonitoringContent(HtmlTextWriter output, Control parameterContainer) {
            // The form starts hidden with display:none. The script below turns it into a
            // collapsible block with a localized header.
            output.Write("\n    <div id=\"search-form\" style=\"display:none;\">\n        <div class=\"block\" >\n            ");
            // Hidden input holding the model's selected letter, written under a fixed id instead
            // of the default generated one.
            output.Write(this.Html.HiddenFor(m => m.SelectedLetter, new { id = "selected-letter-input" }));
            output.Write("\n            <table class=\"form-table\" id=\"search-table\">\n                <tr>\n                    <th>");
            output.Write(Current.FullName);
            output.Write("</th>\n                    <td>\n                        <input id=\"employee-name\" type=\"text\" data-bind=\"value: FullName\"/>\n                    </td>\n                </tr>\n                ");
            // The study-flow row is written only when the model allows it. The grid column list
            // further down checks the same flag.
            if (this.Model.ShowStudyFlow) {
                output.Write("<tr>\n                    <th>");
                output.Write(Employee.StudyFlow);
                output.Write("</th>\n                    <td>\n                        <input id=\"study-flow-filter\" type=\"text\" data-bind=\"value: StudyFlowIds\" />\n                    </td>\n                </tr>\n                ");
            }
            output.Write("<tr>\n                    <th>");
            output.Write(Employee.CourseName);
            output.Write("</th>\n                    <td>\n                        <input id=\"course-name-filter\" type=\"text\" data-bind=\"value: CourseName\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            output.Write(Current.Group);
            output.Write("</th>\n                    <td>\n                        ");
            // Read-only group view inside the form. updateActivityData reads its selected groups
            // by this Id, and the script shows or hides its container by ScrollingContainerId.
            this.Html.VirtualScrolling(
                                   new ScrollingOptions()
                            {
                                    Id = "scrolling-groups-filter-view",
                                    ScrollingContainerId = "scrolling-groups-filter-view-container",
                                    ButtonLinkId = "scrolling-groups-filter-btn",
                                    ButtonLinkTitle = Calvanex.I18N.Domain.Group.TitleTreeDialog,
                                    Width = 800,
                                    ViewOnly = true,
                                    Locale = CultureInfo.CurrentUICulture.Name
                            }
                    );
            // The button's click binding calls updateActivityData, which is defined in the script
            // written further down in this method.
            output.Write("</td>\n                </tr>\n                <tr class=\"last\">\n                    <td colSpan=\"2\">\n                        <button id=\"search\" type=\"submit\" data-bind=\"click: updateActivityData\">");
            output.Write(Current.SearchLink);
            output.Write("</button>\n                        <button id=\"clear-filter\" type=\"button\">");
            output.Write(Current.Reset);
            output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n    </div>\n    \n    <div class=\"hide-elements\">\n        ");
            // Second group widget, with search and buttons, inside the hide-elements wrapper. It
            // is the body of the group selection dialog, and the dialog's choose button copies its
            // branches into the read-only view.
            this.Html.VirtualScrolling(
                                   new ScrollingOptions() {
                                       Id = "scrolling-groups-filter",
                                       ScrollingContainerId = "scrolling-groups-filter-modal",
                                       Search = true,
                                       Buttons = true,
                                       Height = 500,
                                       Locale = CultureInfo.CurrentUICulture.Name
                                   });
            output.Write("</div>\n\n    <h1>");
            output.Write(Current.CurrentActivityInformation);
            // The alphabet row has no cells of its own: the Knockout template letter-template adds
            // one cell per letter once alphabetViewModel is bound.
            output.Write("</h1>\n\n    <table id=\"alphabet\"><tr data-bind=\"template: { name: 'letter-template', foreach: letters }\"></tr></table>\n    <div style=\"display: none\">\n        ");
            // Both partials are written into a block with display:none, so their markup is not
            // shown where it is placed.
            this.Html.RenderPartial("AttemptPassedTemplate");
            this.Html.RenderPartial("AttemptPassedTemplate_doT");
            // updateActivityData copies the filters into the search model and passes it to the
            // table's requestData. Selected group ids are joined with underscores and the trailing
            // one is cut off: ids 3 and 7 become 3_7, and no selection gives an empty string.
            output.Write("</div>\n    \n    <script type=\"text/javascript\">\n        function updateActivityData() {\n            var searchViewModel = ko.dataFor($('#search-form')[0]),\n                tableViewModel = $('#search-results').data('viewModel');\n\n            var textBoxVal = $('#employee-name').data('ui-combobox').textBox.val();\n            searchViewModel.FullName(textBoxVal);\n            \n            var courseName = $('#course-name-filter')[0].value;\n            \n            searchViewModel.CourseName = courseName;\n\n            var groupFilter = $(\"#scrolling-groups-filter-view\")[0];\n            var groupSelected = groupFilter.selected;\n\n            var groups = \"\";\n            for (var i = 0; i < groupSelected.length; i++) {\n                groups += groupSelected[i].id + \"_\";\n            }\n\n            if (groups.length > 0)\n                groups = groups.substring(0, groups.length - 1);\n\n            searchViewModel.GroupIds(groups);\n            searchViewModel.StudyFlowIds($('#study-flow-filter').val());\n            var searchData = ko.mapping.toJS(searchViewModel);\n            tableViewModel.requestData(searchData);\n        }\n\n        function updateAlphabetViewModel() {\n            $.post(\"");
            // Action that returns the first letters with data. Each letter found in the reply gets
            // hasItems set to true, and the others get false and the no-items class.
            output.Write(this.Url.Action("GetFioFirstLetters"));
            output.Write("\", function (json) {\n                var alphabetViewModel = ko.dataFor($('#alphabet')[0]);\n\n                for (var i = 0; alphabetViewModel.letters().length > i; i++) {\n                    var letter = alphabetViewModel.letters()[i];\n                    letter.hasItems($.inArray(letter.text, json) >= 0);\n                }\n            });\n        }\n    </script>\n\n    ");
            // Base columns of the attempts grid. The first column, MaterialFullName, is also the
            // table's default sort column.
            var aColumns = new List<ColumnOptions>() {
                new ColumnOptions("MaterialFullName", Current.Course),
                new ColumnOptions("TicketNumber", Current.TicketNumber),
                new ColumnOptions("Status", Current.Passed),
                new ColumnOptions("StartTime", Current.StartTime),
                new ColumnOptions("FinishTime", Current.FinishTime),
                new ColumnOptions("GroupName", Current.Group),
            };
            // Study flows column, added last and only under the same flag that controls the
            // study-flow filter row.
            if (this.Model.ShowStudyFlow) {
                aColumns.Add(new ColumnOptions("StudyFlows", Current.StudyFlows));
            }
            // The results action is always added; the print action only when the model allows
            // viewing results.
            var aActions = new List<RowAction>();
            aActions.Add(new TemplateAction("attempt-results-action-doT"));
            if (this.Model.AllowViewResults) {
                aActions.Add(new TemplateAction("attempt-print-action-doT"));
            }
            // Table polls GetAttempts every 20000 ms (20 s), and after each reload refreshes
            // letter availability. Rows are grouped by employee id string, with pages of 50 by
            // default and an option to show all. The URL carries the model's starting FullName,
            // SelectedLetter and GroupName; later searches send the client search model through
            // requestData.
            this.Html.Table(new TableOptions {
                SelectUrl = this.Url.Action("GetAttempts", new { Model.FullName, Model.SelectedLetter, Model.GroupName }),
                ReloadInterval = 20000,
                OnReload = "function() { updateAlphabetViewModel(); }",
                BodyTemplateEngine = TemplateEngines.DoT,
                PagingDefaultSize = 50,
                PagingAllowAll = true,
                GroupBy = "EmployeeIdAsString",
                RowsHighlighting = true,
                Columns = aColumns.ToArray(),
                Actions = aActions.ToArray(),
                DefaultSortColumn = "MaterialFullName"
            }, new { id = "search-results" });
            output.Write("<div style=\"display: none\">\n        ");
            // This partial gets its own view model carrying only the results permission, taken
            // from the page model.
            this.Html.RenderPartial("AttemptResultsActionTemplate_doT_old", new AttemptResultViewModel { CanViewResults = this.Model.AllowViewResults });
            // window.Archive.reloadDialog uses the same 20000 ms as the table. The client search
            // model's __callback closes earlier warnings and shows the localized no-results
            // message when the table has zero rows.
            output.Write("</div>\n\n    <script type=\"text/html\" id=\"letter-template\">\n        <td data-bind=\"css: { 'no-items': !hasItems(), 'selected': selected }, click: $root.applyFilter\"><span data-bind=\"text: text\"></span></td>\n    </script>\n\n    <script type=\"text/javascript\">\n        window.Archive.reloadDialog = 20000;\n        window.Archive.IsGetAllExamAreas = true;\n\n        $(function () {\n            var tableModel = $('#search-results').data('viewModel');\n\n            var searchViewModel = {\n                FullName: ko.observable(''),\n                StudyFlowIds: ko.observable(''),\n                SelectedLetter: ko.observable(''),\n                GroupIds: ko.observable(''),\n                CourseName: ko.observable(''),\n                __callback: function () {\n                    $.Calvanex.closeWarnings();\n                    if (!tableModel.rowsCount()) {\n                        $.Calvanex.showWarning('");
            output.Write(PlatformShared.NoResultsFound);
            output.Write("');\n                    }\n                }\n            };\n\n            $(\"#search-form\").collapsibleBlock({ headerText: \"");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.ResultsSearch);
            // Reset clears the name and course inputs, the letter, the study flows and both group
            // widgets, and hides the group view. It then clicks search so the table reloads with
            // the cleared filters.
            output.Write("\" });\n            $('#search').olimpbutton();\n            $('#clear-filter').olimpbutton();\n            $('#clear-filter').on('click', function () {\n                $('#employee-name').val('');\n                $('#course-name-filter').val('');\n                searchViewModel.FullName('');\n                searchViewModel.SelectedLetter('');\n                searchViewModel.StudyFlowIds('');\n                $('#study-flow-filter').multiselect('clear');\n\n                var groupFilter = $('#scrolling-groups-filter')[0];\n                groupFilter.items = [];\n\n                var groupFilterView = $('#scrolling-groups-filter-view')[0];\n                groupFilterView.items = [];\n\n                $(\"#scrolling-groups-filter-view-container\").hide();\n\n                searchViewModel.GroupIds('');\n                $('#search').trigger('click');\n            });\n\n            var alphabet = \"");
            // The localized alphabet is split into single characters, one letter cell each.
            output.Write(Current.Alphabet);
            // applyFilter ignores letters without items. Clicking the letter already selected
            // clears SelectedLetter; clicking any other letter selects it. Both cases then trigger
            // a search: with letter A selected, clicking A again searches with no letter filter.
            output.Write("\";\n            var alphabetArray = alphabet.split('');\n\n            var alphabetViewModel = {\n                letters: ko.computed(function() {\n                        return $.map(alphabetArray,\n                            function(val) {\n                                return {\n                                    text: val,\n                                    selected: ko.observable(val === searchViewModel.SelectedLetter()),\n                                    hasItems: ko.observable(false)\n                                }\n                            });\n                    }, this),\n                applyFilter: function (letterData) {\n                    if (!letterData.hasItems()) {\n                        return false;\n                    }\n\n                    var selectedLetters = $.grep(alphabetViewModel.letters(), function (letter) { return letter.selected(); });\n                    if (selectedLetters.length !== 0) {\n                        var selectedLetter = selectedLetters[0];\n                        if (selectedLetter.text === letterData.text) {\n                            searchViewModel.SelectedLetter('');\n                        } else {\n                            searchViewModel.SelectedLetter(letterData.text);\n                        }\n                    } else {\n                        searchViewModel.SelectedLetter(letterData.text);\n                    }\n\n                    $('#search').trigger('click');\n                    return true;\n                }\n            };\n             \n            $('#employee-name').combobox({\n                source: function (request, response) {\n                    $.post('");
            output.Write(this.Url.Action("GetFullNames"));
            output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#course-name-filter').combobox({\n                source: function (request, response) {\n                    $.post('");
            output.Write(this.Url.Action("GetCourseNames"));
            // Study-flow suggestions come from the Monitoring controller's LookupStudyFlowIds
            // action. New entries are not created on Enter.
            output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#study-flow-filter').multiselect({\n                createOnEnter: false,\n                separator: \"#*#\",\n                url: '");
            output.Write(Url.Action("LookupStudyFlowIds", "Monitoring"));
            output.Write("'\n            });\n\n            // groups\n            $('#scrolling-groups-filter-modal').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: '");
            output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);
            output.Write("',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    '");
            output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            // Choose copies the dialog tree's branches into the read-only view and shows its
            // container. If no branch was chosen it hides the container again, then closes the
            // dialog.
            output.Write("': function () {\n                        $(\"#scrolling-groups-filter-view-container\").show();\n\n                        var groupFilter = $(\"#scrolling-groups-filter\")[0];\n                        var groupFilterView = $(\"#scrolling-groups-filter-view\")[0];\n                        groupFilterView.items = groupFilter.branches;\n\n                        if (groupFilterView.items.length === 0)\n                            $(\"#scrolling-groups-filter-view-container\").hide();\n\n                        $(this).olimpdialog('close');\n                    },\n                    '");
            output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // On open, the groups assigned to the current user are fetched, and any already
            // selected in the view are flagged by id so the dialog shows the earlier choice. The
            // group button also removes hide-elements for good. At the end both Knockout models
            // are bound to their elements and letter availability is loaded once.
            output.Write("': function() {\n                        $(this).olimpdialog('close');\n                    }\n                },\n                onOpen: function(event) {\n                    var groupFilter = $(\"#scrolling-groups-filter\")[0];\n\n                    var spinerContainer = $('#scrolling-groups-filter-modal');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n                    var dialog = event.uiDialog[0];\n                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', {}, function (json) {\n                        var treeView = $(\"#scrolling-groups-filter-view\")[0];\n                        var selected = treeView.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id == json[i].id) {\n                                        json[i].selected = true;\n                                        break;\n                                    }\n                                }\n                            }\n                        }\n\n                        groupFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({my: \"center center\",  at: \"center center\", of: window});\n                    });\n                }\n            });\n\n            $('#scrolling-groups-filter-btn').click(function () {\n                $('.hide-elements').removeClass('hide-elements');\n                $('#scrolling-groups-filter-modal').olimpdialog('open');\n            });\n\n            ko.applyBindings(searchViewModel, $('#search-form')[0]);\n            ko.applyBindings(alphabetViewModel, $('#alphabet')[0]);\n            updateAlphabetViewModel();\n        });\n    </script>\n    <style>\n        #scrolling-groups-filter-modal {\n            display: none;\n        }\n    </style>\n");
        }

        /// <summary>
        /// Rendering is delegated, so this block's markup is written directly to the output at
        /// render time instead of being built as child controls.
        /// </summary>
        private void BuildMonitoringContent(Control container) {
            container.SetRenderMethodDelegate(RenderMonitoringContent);
        }

        /// <summary>
        /// The string resource pointer and the control tree, which sets MasterPageFile, come right
        /// after base initialization. The cached dependencies are added next, and ValidateInput
        /// makes later reads of form, query string and cookie values subject to request validation.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(stringResource, 0);
            BuildControlTree(this);
            AddWrappedFileDependencies(fileDependencies);
            Request.ValidateInput();
        }

        /// <summary>
        /// Returns a constant, so every instance reports the same type hash.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1424686014;
        }
    }
}
