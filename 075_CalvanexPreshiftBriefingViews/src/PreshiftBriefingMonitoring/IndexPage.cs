/*
 * Renders the preshift-briefing monitoring page as an MVC view over a MonitoringViewModel, filling
 * two content placeholders of the Register master page. FrameworkInitialize builds the control
 * tree. One placeholder gets a literal style block. The other gets a render delegate that writes a
 * filter form, a schedule table and a client script straight to the output. Static fields hold
 * state shared by every instance, and the file-dependency list is computed once by the first
 * instance constructed. The client script binds knockout to the filter form, attaches a
 * multiselect to the work-shift list and drives the CSV download and table reloads.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Profile;

namespace Calvanex.PreshiftBriefing.Views.PreshiftBriefingMonitoring
{
    /// <summary>
    /// Implementing IRequiresSessionState gives this handler read-write access to session state
    /// during the request.
    /// </summary>
    public class IndexPage : System.Web.Mvc.ViewPage<Calvanex.PreshiftBriefing.ViewModels.MonitoringViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Starts false and is set by the first constructor run, so the dependency list below is
        /// built only once per type.
        /// </summary>
        private static bool @__initialized = false;
        
        private static object __stringResource;
        
        /// <summary>
        /// Dependency list shared by all instances; FrameworkInitialize adds it to each page so
        /// every instance reports the view and its master page as the files it depends on.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Static backing store, so a value set through AutoHandlers on one instance is seen by all
        /// of them.
        /// </summary>
        private static int __autoHandlers;
        
        public IndexPage() {
            // Set on every instance, unlike the dependency list, which is guarded by the flag.
            this.AppRelativeVirtualPath = "~/Views/PreshiftBriefingMonitoring/Index.aspx";
            if ((IndexPage.@__initialized == false)) {
                // The master page is listed by its root-relative path, the same form
                // MasterPageFile uses in __BuildControlTree.
                string[] dependencies = new string[] {
                        "/Views/Shared/Register.master",
                        "~/Views/PreshiftBriefingMonitoring/Index.aspx"};
                IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                IndexPage.@__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return IndexPage.@__autoHandlers;
            }
            set {
                IndexPage.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // Typed shortcut to the application object of the current request.
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A profile of any type other than DefaultProfile makes this cast throw.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__BuildControlTree(IndexPage @__ctrl) {
            // Assigned here, during FrameworkInitialize, because a page's master can only be set
            // before its Init stage.
            this.MasterPageFile = "/Views/Shared/Register.master";
            this.InitializeCulture();
            // Each template name must match a placeholder ID in the master page. This one gets the
            // style block from __BuildControl__bctrl_16 when the master instantiates it.
            this.AddContentTemplate("Calvanex_Register_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_16)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The newline between the two content blocks is added to the page itself, not to
            // either template.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The main content template only installs a render delegate, so its markup is written
            // directly to the output at render time.
            this.AddContentTemplate("Calvanex_Register_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_17)));
        }
        
        private void @__BuildControl__bctrl_16(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Print styles hide the filter, header, status, schedule heading and paging, remove
            // block borders and hide the first cell of header rows and even rows. Screen styles
            // keep the schedule title inline with its links floated right.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style type=\"text/css\">\n        @media print {\n            #filter-bloc" +
                    "k, #head, #status, #preshift-briefing-schedule-head, .paging {\n                dis" +
                    "play: none;\n            }\n\n            .block {\n                border: soli" +
                    "d 0;\n            }\n\n            .body tbody tr.even>td:first-child, .body thead" +
                    " tr>th:first-child {\n                display: none;\n            }\n        }\n\t" +
                    "    \n        #preshift-briefing-schedule-head > h1 {\n            display: inlin" +
                    "e-block;\n        }\n\n        #preshift-briefing-schedule-head > a {\n          " +
                    "  float: right;\n            margin-left: 8px;\n        }\n    </style>\n"));
        }
        
        private void @__Render__bctrl_17(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // Static markup is interleaved with localized labels from I18N.Monitoring and with the
            // output of MVC HTML helpers.
            @__output.Write("\n    <div id=\"filter-block\">\n\t\t<h1>Фильтр (<a href=\"#\" class=\"link-button\" data-" +
                    "bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\n\t\t<div class=\"block" +
                    "\">\n\t\t\t<table class=\"form-table\" data-bind=\"visible: expanded\">\n                " +
                    "<tr class=\"first\">\n                    <th>");
            @__output.Write(Calvanex.PreshiftBriefing.I18N.Monitoring.Subdivision);
            @__output.Write("</th>\n                    <td>\n                        ");
            // The subdivision dropdown takes its items from AllSubdivisions. Its data-bind keeps
            // filterData.subdivisionId in step with the selection.
            @__output.Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor<Calvanex.PreshiftBriefing.ViewModels.MonitoringViewModel, System.Nullable<int>>(this.Html, m => m.SubdivisionId, ((System.Collections.Generic.IEnumerable<System.Web.Mvc.SelectListItem>)(this.Model.AllSubdivisions)), new System.Collections.Generic.Dictionary<string, object>() {
                        {
                                "data-bind",
                                "value: filterData.subdivisionId"}}));
            @__output.Write("\n                    </td>\n                </tr>\n                <tr>\n         " +
                    "           <th>");
            @__output.Write(Calvanex.PreshiftBriefing.I18N.Monitoring.WorkShift);
            @__output.Write("</th>\n                    <td>\n                        ");
            // The work-shift list gets "multiple" and a fixed id that the script uses to attach
            // the multiselect. It has no data-bind, so serializeFilterData reads its value from
            // the element.
            @__output.Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor<Calvanex.PreshiftBriefing.ViewModels.MonitoringViewModel, System.Nullable<int>>(this.Html, m => m.WorkShiftId, ((System.Collections.Generic.IEnumerable<System.Web.Mvc.SelectListItem>)(this.Model.AllWorkShifts)), new System.Collections.Generic.Dictionary<string, object>() {
                        {
                                "multiple",
                                "true"},
                        {
                                "id",
                                "workshift-filter-list"}}));
            @__output.Write("\n                    </td>\n                </tr>\n                <tr>\n\t\t\t\t\t<th>" +
                    "");
            @__output.Write(Calvanex.PreshiftBriefing.I18N.Monitoring.AccountCurrentDay);
            @__output.Write("</th>\n\t\t\t\t\t<td class=\"checkbox\">\n\t\t\t\t\t\t");
            // The checkbox is bound to filterData.forCurrentDay, but that observable starts false
            // in the script whatever Model.ForCurrentDay is.
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.PreshiftBriefing.ViewModels.MonitoringViewModel>(this.Html, m => m.ForCurrentDay, new System.Collections.Generic.Dictionary<string, object>() {
                        {
                                "data-bind",
                                "checked: filterData.forCurrentDay"}}));
            // The button runs submitFilterData instead of posting the form.
            @__output.Write("\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t\t<tr class=\"last\">\n\t\t\t\t\t<td colspan=" +
                    "\"2\">\n\t\t\t\t\t\t<button type=\"button\" class=\"calvanex-button\" data-bind=\"click: submit" +
                    "FilterData\">Показать</button>\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t</table>\n\t\t</div>" +
                    "\n\t</div>\n        \n    <div id=\"preshift-briefing-schedule-head\">\n        <h1>");
            @__output.Write(Calvanex.PreshiftBriefing.I18N.Monitoring.Schedule);
            @__output.Write("</h1>\n        <a href=\"#\" onclick=\"window.print()\" >");
            @__output.Write(Calvanex.PreshiftBriefing.I18N.Monitoring.Print);
            @__output.Write("</a>\n        <a href=\"#\" id=\"download-preshift-briefing-schedule-csv\">");
            @__output.Write(Calvanex.PreshiftBriefing.I18N.Monitoring.DownloadCSV);
            @__output.Write("</a>\n    </div>\n\n    <div class=\"block\">\n\t\t");
            // SelectUrl carries the model's current subdivision and work shift as "subdivision"
            // and "workShifts". With ManualLoad the table waits for the script's tableModel.load()
            // call. Rows are grouped by GroupNumber, and the status-icon column has an empty
            // header.
            Calvanex.UI.Helpers.TableHelpers.Table(this.Html, new Calvanex.UI.Helpers.TableOptions() {
                        SelectUrl = this.Url.Action("GetMonitoringTableData", new {
                                subdivision = Model.SubdivisionId,
                                workShifts = Model.WorkShiftId}),
                        ManualLoad = true,
                        GroupBy = "GroupNumber",
                        Columns = new Calvanex.UI.Helpers.ColumnOptions[] {
                                new Calvanex.UI.Helpers.ColumnOptions("StatusIcon", string.Empty, null, false),
                                new Calvanex.UI.Helpers.ColumnOptions("WorkerFullName", Calvanex.PreshiftBriefing.I18N.Monitoring.Worker, null, false),
                                new Calvanex.UI.Helpers.ColumnOptions("Profession", Calvanex.PreshiftBriefing.I18N.Monitoring.Profession, null, false),
                                new Calvanex.UI.Helpers.ColumnOptions("Periodicity", Calvanex.PreshiftBriefing.I18N.Monitoring.PreshiftBriefingPeriodicity, null, false),
                                new Calvanex.UI.Helpers.ColumnOptions("DaysPassed", Calvanex.PreshiftBriefing.I18N.Monitoring.DaysCountFromPreviousExam, null, false)}}, new {
                            @class = "monitoring-info-table"});
            // The downloadCsvRun flag ignores clicks while a download is in flight. The handler
            // shows the loader, disables the link and takes the knockout model bound to the filter
            // block. The complete callback undoes all three whether the request succeeds or fails.
            @__output.Write("</div>\n    \n<script type=\"text/javascript\">\n    $(function () {\n        " +
                    "var downloadCsvRun = false;\n\n        $(\"#download-preshift-briefing-schedule" +
                    "-csv\").off().on(\"click\", function () {\n            if (downloadCsvRun)\n            " +
                    "    return;\n\n            downloadCsvRun = true;\n            $.Calvanex.showLoader" +
                    "();\n            var $self = $(this);\n            $self.attr(\'disabled\', true);" +
                    "\n            var viewModel = ko.dataFor($(\"#filter-block\")[0]);\n            $.ajax(" +
                    "{\n                type: \'GET\',\n                url: \'");
            // A "?" is appended right after this URL, so the serialized filter data becomes its
            // query string.
            @__output.Write(this.Url.Action("DownloadPreshiftBriefingScheduleCSV"));
            @__output.Write("?\' + convertToRequestFormData(ko.toJS(viewModel.filterData)),\n             " +
                    "   contentType: \"text/csv; charset=utf-8\",\n                success: function (" +
                    "data) {\n                    downloadCSV(data, \'preshift-briefing-schedule.csv\')" +
                    ";\n                },\n                complete: function () {\n               " +
                    "     $.Calvanex.hideLoader();\n                    $self.removeAttr(\"disabled\");\n   " +
                    "                 downloadCsvRun = false;\n                }\n            });\n    " +
                    "    });\n\n        var separator = \'");
            // The model's ListSeparator goes into a single-quoted JS string. It is used both by
            // the multiselect and to join the selected shifts. For example, with ";" and shifts 3
            // and 5 selected, WorkShiftsList becomes "3;5".
            @__output.Write(this.Model.ListSeparator);
            @__output.Write("\';\n        var workShiftFilterList = $(\'#workshift-filter-list\');\n        wo" +
                    "rkShiftFilterList.multiselect({\n            separator: separator,\n            cre" +
                    "ateOnEnter: false,\n            selectWithFilter: true\n        });\n\n        var " +
                    "tableModel = $(\'#monitoring-info-table\').data(\'viewModel\');\n        var block = " +
                    "$(\'#filter-block\');\n        var viewModel = {\n            filterData: {\n  " +
                    "              subdivisionId: ko.observable(\'");
            // SubdivisionId is a nullable int, and a null value's ToString gives an empty string,
            // so the observable starts as ''.
            @__output.Write(this.Model.SubdivisionId.ToString());
            @__output.Write("\'),\n                workShiftId: ko.observable(\'");
            // Same for WorkShiftId: no value yields an empty initial observable.
            @__output.Write(this.Model.WorkShiftId.ToString());
            // submitFilterData serializes first because serializeFilterData assigns WorkShiftsList
            // inside its array literal. ko.toJS then passes the updated list to requestData. For
            // example, subdivision 7, shifts "3;5" and current day checked give the hash
            // "7,3;5,true".
            @__output.Write("\'),\n                WorkShiftsList: \'\',\n                forCurrentDay: k" +
                    "o.observable(false)\n            },\n            submitFilterData: function () {" +
                    "\n                var hashDataWithFilterUpdate = this.serializeFilterData();\n   " +
                    "             tableModel.requestData(ko.toJS(this.filterData));\n                wind" +
                    "ow.location.hash = hashDataWithFilterUpdate;\n            },\n            serializ" +
                    "eFilterData: function () {\n                var workShiftFilterData = this.filterDa" +
                    "ta.WorkShiftsList;\n                if (workShiftFilterList.length > 0)\n             " +
                    "       workShiftFilterData = workShiftFilterList.val() ? workShiftFilterList.val()." +
                    "join(separator) : \'\';\n\n                return [\n                            this.fil" +
                    "terData.subdivisionId(),\n                            this.filterData.WorkShiftsList =" +
                    " workShiftFilterData,\n                            this.filterData.forCurrentDay()\n " +
                    "               ].join(\',\');\n            },\n            expanded: ko.observable(fals" +
                    "e),\n            toggleCollapse: function () {\n                this.expanded(!this.ex" +
                    "panded());\n                return false;\n            }\n        };\n\n        view" +
                    "Model.toggleLinkText = ko.computed(function () {\n            return this.expanded()" +
                    " ? \'");
            // expanded starts false, so the filter table is hidden at first and the link shows the
            // localized Show text.
            @__output.Write(Calvanex.PreshiftBriefing.I18N.Monitoring.Hide);
            @__output.Write("\' : \'");
            @__output.Write(Calvanex.PreshiftBriefing.I18N.Monitoring.Show);
            // Bindings are applied only inside the filter block. tableModel.load() then performs
            // the table's first fetch, which ManualLoad held back.
            @__output.Write("\';\n        }, viewModel);\n\n        ko.applyBindings(viewModel, block[0]);\n " +
                    "       tableModel.load();\n    });\n</script>\n");
        }
        
        private void @__BuildControl__bctrl_17(System.Web.UI.Control @__ctrl) {
            // The container writes its content through __Render__bctrl_17 instead of rendering
            // child controls.
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_17);
        }
        
        protected override void FrameworkInitialize() {
            // Base initialization runs first. The string resource pointer is then set before the
            // control tree is built, and the dependencies are added last.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(IndexPage.@__fileDependencies);
        }
        
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type.
            return 2017810441;
        }
    }
}
