/*
 * Renders the preparation-results screen inside the Monitoring master page: a filter form, a paged
 * result table grouped by employee, a report-protocol form shown only with permission, and a
 * dialog listing per-theme results for one row. FrameworkInitialize builds the control tree, which
 * sets the master page and fills two content placeholders, the second by delegating rendering to
 * __Render_Content. __Render_Content writes the markup, reads permission flags and the exam-area
 * list from the model, and ends with a script whose Knockout view models connect the filters, two
 * tree pickers, the protocol toggle and the detail dialog to controller actions. Element ids
 * written in the markup are looked up again by that script, so both sides must change together.
 */
namespace Calvanex.Monitoring.Views.PrepareResults {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Collections.Generic;
    using System.Globalization;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;
    
    
    /// <summary>
    /// A view page typed to PrepareResultsIndexViewModel, so Model supplies CanGenerateReport,
    /// CanDeleteResults, ExamAreas and the range properties read while rendering.
    /// IRequiresSessionState makes ASP.NET give requests handled by this page read-write session
    /// state.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Monitoring.ViewModels.PrepareResultsIndexViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain: the first
        /// constructor sets it and later instances skip the dependency setup.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize together with offset 0.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Holds the wrapped dependency list built once by the first constructor; each instance
        /// attaches it to itself in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Backing store for AutoHandlers; being static, a value set through any instance is seen
        /// by all of them.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Runs for each page instance. The app-relative path is set before anything else.
        /// GetWrappedFileDependencies is an instance method, which is why the list is built here
        /// even though the result is kept in a static field.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/PrepareResults/Index.aspx";
            if ((__initialized == false)) {
                string[] dependencies;
                // The master page and this view's own file are registered as dependencies of the
                // page type, so the runtime can notice when either of them changes.
                dependencies = new string[] {
                        "/Views/Shared/Monitoring.master",
                        "~/Views/PrepareResults/Index.aspx"};
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Marked obsolete; the getter and setter only read and write the shared static field.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication serving the current request; with no Context, reading it
        /// throws NullReferenceException.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile, so an InvalidCastException follows if the
        /// configured profile object is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Called from FrameworkInitialize with the page itself. The master page is set before the
        /// content templates are added, because each template is keyed by a placeholder ID that
        /// must exist in that master. The literal newline between the two templates is parsed
        /// directly onto the page.
        /// </summary>
        private void __BuildControlTree(IndexPage __ctrl) {
            this.MasterPageFile = "/Views/Shared/Monitoring.master";
            // Runs before any content template is built, so a culture chosen by an override of
            // InitializeCulture is in place before the localized strings below are written.
            this.InitializeCulture();
            // The name "Calvanex_Monitoring_Css" must match a content placeholder ID in
            // Monitoring.master, or this style block is not placed.
            this.AddContentTemplate("Calvanex_Monitoring_Css", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_17));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // "Calvanex_Monitoring_Content" must likewise match a placeholder in the master page.
            // Its content is written by __Render_Content instead of by parsed child controls.
            this.AddContentTemplate("Calvanex_Monitoring_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl_Content));
        }
        
        /// <summary>
        /// Fills the CSS placeholder with a rule that hides every element carrying hide-elements.
        /// The page script later strips that class, so those blocks appear only after the script
        /// has set them up.
        /// </summary>
        private void __BuildControl__bctrl_17(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n"));
        }
        
        /// <summary>
        /// Render delegate for the main content placeholder. The order is: extension resources, the
        /// row-action template, the report form with the protocol block, hidden tree pickers, the
        /// filter form and result table, then outside the form the theme-results dialog, its
        /// table's deferred initialization and the page script. Localized strings and Url.Action
        /// results are spliced between literal fragments, several of them inside JavaScript string
        /// literals.
        /// </summary>
        private void __Render_Content(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            // Passes the page's Platform helper, cast to PlatformHelper, and a path to
            // RenderExtensions. The next line does the same with a second path. Both run before
            // this method writes any markup of its own.
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions((Calvanex.Core.Mvc.PlatformHelper)Platform, "/calvanex/monitoring/css");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions((Calvanex.Core.Mvc.PlatformHelper)Platform, "/valritia-webcomponents");
            // A Knockout script template. Its id is named by the TemplateAction of the result
            // table, so each row gets this stats icon. Clicking the icon passes that row's data
            // object to GetPrepareThemeResultsBy in the page script.
            __output.Write("<script type=\"text/html\" id=\"prepare-result-details-action\">\n       <a href=\"#\" title=\"");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.PrepareResultTitle);
            __output.Write("\" class=\"icon icon-stats action\" data-bind=\"click: function () { GetPrepareThemeResultsBy($" +
                    "data); }\"></a>\n   </script>\n\n    ");
            // Everything written inside this using block lands in a form that posts to
            // ReportGenerator's Generate action. Disposing the form writes its closing tag, so the
            // dialog and script written after the block sit outside it. The anonymous object
            // supplies the id and autocomplete attributes.
            using (Html.BeginForm("Generate", "ReportGenerator", FormMethod.Post, new {
                        id = "generate-form",
                        autocomplete = "off"})) {
                // The protocol block is emitted only when the model allows report generation. When
                // it is absent, the script's final check on the length of #protocol-form skips
                // binding protocolViewModel.
                if (Model.CanGenerateReport) {
                    __output.Write("<div id=\"protocol-form\" class=\"hide-elements\">\n                <h1>");
                    __output.Write(Calvanex.I18N.Calvanex.Monitoring.BuildProtocol);
                    // The hidden StudyFlowIds input carries the study-flow selection in the post;
                    // submitForm copies it from the filter's study-flow input just before
                    // submitting. The table's visibility follows protocolExpanded, which starts
                    // false.
                    __output.Write("(<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleProtocolLinkText, click: to" +
                            "ggleProtocolCollapse\"></a>)</h1>\n                <div class=\"block\">\n          " +
                            "          <input type=\"hidden\" id=\"StudyFlowIds\" name=\"StudyFlowIds\" />\n  " +
                            "                  <table class=\"form-table hide-elements\" data-bind=\"visibl" +
                            "e: protocolExpanded\">\n                        <tr class=\"first\">\n          " +
                            "                  <th>\n                                ");
                    __output.Write(Calvanex.I18N.Calvanex.Report.ProtocolTemplate);
                    __output.Write("\n                            </th>\n                            <td>\n                                ");
                    // Renders PrepareProtocolManager's InPlace action as a child action, and its
                    // output appears in this table cell.
                    Html.RenderAction("InPlace", "PrepareProtocolManager");
                    __output.Write("</td>\n                        </tr>\n                        " +
                            "<tr>\n                            <th>");
                    __output.Write(Calvanex.I18N.Calvanex.Report.AllResults);
                    __output.Write("</th>\n                            <td class=\"checkbox\">\n                                ");
                    // Anonymous-object properties with underscores, such as data_bind, are emitted
                    // as hyphenated attributes (data-bind). Checking the box sets AllResults,
                    // which makes the range inputs below visible.
                    __output.Write(Html.CheckBoxFor(m => m.AllEntities, new {
                            name="AllEntities", data_bind="checked: AllResults", style="margin-right: 10px; vertical-align: middle;"}
                        ));
                    __output.Write("\n\n                                <div class=\"visible-inline-block\" data-bin" +
                            "d=\"visible: AllResults\">\n                                    <div class=\"ol" +
                            "imp-validation-error\">");
                    // Validation messages for the two range fields. When AllEntities is checked,
                    // submitForm calls .valid() on both inputs and posts only when both pass.
                    __output.Write(Html.ValidationMessageFor(m => m.RangeBegin));
                    __output.Write("</div>\n                                    <div class=\"calvanex-validation-error" +
                            "\">");
                    __output.Write(Html.ValidationMessageFor(m => m.RangeEnd));
                    __output.Write("</div>\n                                    <label>");
                    __output.Write(Calvanex.I18N.Calvanex.Report.RangeBeginName);
                    __output.Write(":</label>\n                                    ");
                    // Both range inputs are bound to observables that the script starts at 1 and
                    // 1000. Knockout writes those values into the inputs when it binds them, so an
                    // untouched form posts 1 to 1000.
                    __output.Write(Html.TextBoxFor(m => m.RangeBegin, new {
                            name="RangeBegin", data_bind="value: RangeBegin", style="border: 1px solid #ccc;"}
                        ));
                    __output.Write("\n                                     <label>");
                    __output.Write(Calvanex.I18N.Calvanex.Monitoring.RangeEndName);
                    __output.Write("</label>\n                                     ");
                    __output.Write(Html.TextBoxFor(m => m.RangeEnd, new {
                            name="RangeEnd", data_bind="value: RangeEnd", style="border: 1px solid #ccc;"
                        }));
                    // submitForm is defined in the page script. The button has type button, so the
                    // form is posted only through that function, never by an ordinary click.
                    __output.Write("\n                                </div>\n                            </td>" +
                            "\n                        </tr>\n                        <tr class=\"last\">\n" +
                            "                            <td colspan=\"2\">\n                                " +
                            "<button type=\"button\" onclick =\"submitForm(this.form);\">");
                    __output.Write(Calvanex.I18N.Calvanex.Monitoring.MakeButton);
                    __output.Write("</button>\n                            </td>\n                        </tr>\n                    </table>\n                </div>\n            </div>" +
                            "\n        ");
                }
                __output.Write("<div class=\"hide-elements\">\n        ");
                // The two hidden pickers are the full tree widgets used inside modal dialogs: the
                // appointment picker has checkboxes and the group picker does not. The script
                // turns each ScrollingContainerId into a dialog. The Choose button reads each Id
                // to copy the chosen branches into the matching view-only picker.
                Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions() {
                        Id = "scrolling-appointment-filter",
                        ScrollingContainerId = "scrolling-appointment-filter-modal",
                        Search = true,
                        Buttons = true,
                        Checkboxes = true,
                        Height = 500,
                        Locale = CultureInfo.CurrentUICulture.Name}
                    );
                __output.Write("</div>\n\n    <div class=\"hide-elements\">\n        ");
                Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions() {
                        Id = "scrolling-groups-filter",
                        ScrollingContainerId = "scrolling-groups-filter-modal",
                        Search = true,
                        Buttons = true,
                        Height = 500,
                        Locale = CultureInfo.CurrentUICulture.Name}
                    );
                __output.Write("</div>\n\n\n    <h1>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.PrepareResults);
                // The search form starts hidden. The script turns it into a collapsible block
                // headed by the ResultsSearch text. Each input below is bound to a field of
                // filterViewModel.searchData, which applyFilter sends to the result table.
                __output.Write("</h1>\n    <div class=\"block\">\n        <div id=\"search-form\" class=\"hide-elements" +
                            "\">\n            <table class=\"form-table\">\n                <tr class=\"first" +
                            "\">\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.FullName);
                __output.Write("</th>\n                    <td>\n                        <input id=\"employee-name\" type=\"t" +
                            "ext\" name=\"EmployeeFullName\" data-bind=\"value: searchData.EmployeeFullName\" />\n " +
                            "                   </td>\n                </tr>\n                <tr>" +
                            "\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.ExamAreas);
                __output.Write("</th>\n                    <td>\n                        ");
                // Renders a select named ExamArea whose first option is the ChooseExamArea label.
                // The script wraps it, through the exam-areas-list class, in a combobox, and
                // clearFilter resets it through that combobox.
                __output.Write(Html.DropDownList("ExamArea", Model.ExamAreas, Calvanex.I18N.Calvanex.Monitoring.ChooseExamArea, new {
                        data_bind="value: searchData.ExamArea", @class="exam-areas-list"}
                    ));
                __output.Write("\n                    </td>\n                " +
                            "</tr>\n                <tr>\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Company);
                __output.Write("</th>\n                    <td>\n                        <input id=\"company-list" +
                            "\" name=\"CompanyName\" type=\"text\" data-bind=\"value: searchData.CompanyName\" />" +
                            "\n                    </td>\n                </tr>\n                " +
                            "<tr>\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Placement);
                __output.Write("</th>\n                    <td>\n                        <input id=\"placement-li" +
                            "st\" name=\"PlacementName\" type=\"text\" data-bind=\"value: searchData.PlacementN" +
                            "ame\" />\n                    </td>\n                </tr>\n           " +
                            "     <tr>\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Employee.StudyFlow);
                // This input has no name attribute, so it is never posted under its own name. The
                // script turns it into a multiselect whose values are joined with "#*#". Both
                // applyFilter and submitForm read its raw value.
                __output.Write("</th>\n                    <td>\n                        <input id=\"study-flow" +
                            "-filter\" type=\"text\" data-bind=\"value: searchData.StudyFlowIds\" />\n      " +
                            "              </td>\n                </tr>\n                <tr>\n       " +
                            "             <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Snils);
                __output.Write("</th>\n                    <td>\n                        <input id=\"snils-value" +
                            "\" style=\"width: 100%\" name=\"SnilsValue\" type=\"text\" data-bind=\"value: searchDa" +
                            "ta.SnilsValue\" />\n                    </td>\n                </tr>\n       " +
                            "         <tr>\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Appointment);
                // Hidden field for appointment ids joined with "#". It is filled from the
                // view-only picker below, either by applyFilter or by the Choose button of the
                // appointment dialog.
                __output.Write("</th>\n                    <td>\n                        <input type=\"hidden\" " +
                            "name=\"AppointmentIds\" data-bind=\"value: searchData.AppointmentIds\"/>\n       " +
                            "                 ");
                // View-only copy of the chosen appointments. Its container is hidden whenever the
                // last choice was empty. ButtonLinkId names the link whose click handler in the
                // script opens the modal picker.
                Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions() {
                        Id = "scrolling-appointment-filter-view",
                        ScrollingContainerId = "scrolling-appointment-filter-view-container",
                        ButtonLinkId = "scrolling-appointment-filter-btn",
                        ButtonLinkTitle = Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog,
                        Width = 800,
                        ViewOnly = true,
                        Locale = CultureInfo.CurrentUICulture.Name});
                // GroupIds receives group ids joined with underscores, taken from the group picker
                // in the same two places as AppointmentIds.
                __output.Write("</td>\n                </tr>\n                <tr>\n                    <input " +
                            "type=\"hidden\" name=\"GroupIds\" data-bind=\"value: searchData.GroupIds\"/>\n\n  " +
                            "                  <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Group);
                __output.Write("</th>\n                    <td>\n                        ");
                Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions() {
                        Id = "scrolling-groups-filter-view",
                        ScrollingContainerId = "scrolling-groups-filter-view-container",
                        ButtonLinkId = "scrolling-groups-filter-btn",
                        ButtonLinkTitle = Calvanex.I18N.Domain.Group.TitleTreeDialog,
                        Width = 800,
                        ViewOnly = true,
                        Locale = CultureInfo.CurrentUICulture.Name});
                __output.Write("</td>\n                </tr>\n                <tr>\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Course);
                __output.Write("</th>\n                    <td>\n                        <input id=\"courses-li" +
                            "st\" name=\"CourseNameWithCode\" type=\"text\" data-bind=\"value: searchData.Course" +
                            "NameWithCode\"/>\n                    </td>\n                </tr>\n       " +
                            "         <tr>\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Profile);
                __output.Write("</th>\n                    <td>\n                        <input id=\"profiles-n" +
                            "ame-list\" name=\"ProfileName\" type=\"text\" data-bind=\"value: searchData.Profile" +
                            "Name\" />\n                    </td>\n                </tr>\n              " +
                            "  <tr id=\"period\">\n                    <th class=\"period-head\">");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Period);
                // The Week, Month and Year links call the setPeriod functions of filterViewModel.
                // These write both dates in dd.mm.yyyy form and make the clicked link bold. Any
                // later change to either date removes the bold through the subscriptions on
                // DateBegin and DateEnd.
                __output.Write("</th>\n                    <td class=\"date-span\">\n                        <div cla" +
                            "ss=\"set-period-menu\">\n                            <a class=\"set-period-button" +
                            "\" href=\"#\" data-bind=\"click: setPeriodWeek\">");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Week);
                __output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: s" +
                            "etPeriodMonth\">");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Month);
                __output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: se" +
                            "tPeriodYear\">");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Year);
                __output.Write("</a>\n                        </div>\n                        <div>\n                            <span>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.PeriodBegin);
                __output.Write("</span>\n                            <input type=\"text\" name=\"DateBegin\"" +
                            " data-bind=\"value: searchData.DateBegin\" />\n                            <span>");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.PeriodEnd);
                __output.Write("</span>\n                            <input type=\"text\" name=\"DateEnd\"" +
                            " data-bind=\"value: searchData.DateEnd\" />\n                        </div>\n    " +
                            "                </td>\n                </tr>\n                <tr>\n             " +
                            "       <th style=\"white-space: normal; width: 200px;\">");
                __output.Write(Calvanex.I18N.Calvanex.Prepare.IsUnscheduled);
                __output.Write("</th>\n                    <td class=\"checkbox\">\n                        <i" +
                            "nput id=\"is-unscheduled\"\r\n                                type=\"checkbox" +
                            "\"\r\n                                data-bind=\"checked: searchData.Is" +
                            "Unscheduled, value: searchData.IsUnscheduled\"\r\n           " +
                            "                     name=\"IsUnscheduled\"/>\n                    </td>\n        " +
                            "        </tr>\n                <tr class=\"last\">\n                 " +
                            "   <td colspan=\"2\">\n                        <button type=\"button\" data-bind=" +
                            "\"click: applyFilter\">");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Search);
                __output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearFi" +
                            "lter\">");
                __output.Write(Calvanex.I18N.Calvanex.Monitoring.Clear);
                __output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n       " +
                            " </div>\n\n        ");
                // Table actions start empty. Without delete permission the table receives an empty
                // array, so no mass-delete action is offered.
                var tableActions = new List<Calvanex.UI.Helpers.TableAction>();
                if(Model.CanDeleteResults) {
                    // The action is given this controller's MassDelete URL, the ConfirmDelete text
                    // and the Delete label.
                    tableActions.Add(new Calvanex.UI.Helpers.MassDeleteAction(Url.Action("MassDelete"),
                        Calvanex.I18N.Calvanex.Monitoring.ConfirmDelete, Calvanex.I18N.PlatformShared.Delete));
                }
                // The result table loads rows from GetPrepareResults, groups them by
                // EmployeeIdAsString and pages 50 at a time, with sorting off. Row checkboxes are
                // named PrepareResults. The first argument of each ColumnOptions is a row field
                // key. The script also reads CourseNameWithCode, ProfilesName, LastTimestamp and
                // Id from a clicked row. Its id, search-results, is how the script finds the
                // table's view model.
                Html.Table(new Calvanex.UI.Helpers.TableOptions {
                    SelectUrl = Url.Action("GetPrepareResults"),
                    GroupBy = "EmployeeIdAsString",
                    Sorting = false,
                    PagingDefaultSize = 50,
                    Checkboxes = true,
                    RowsHighlighting = true,
                    CheckboxesName = "PrepareResults",
                    Columns = new[] {
                        new Calvanex.UI.Helpers.ColumnOptions("ExamAreas", Calvanex.I18N.Calvanex.Monitoring.ExamAreas),
                        new Calvanex.UI.Helpers.ColumnOptions("CourseNameWithCode", Calvanex.I18N.Calvanex.Monitoring.Course),
                        new Calvanex.UI.Helpers.ColumnOptions("ProfilesName", Calvanex.I18N.Calvanex.Monitoring.ProfilesName),
                        new Calvanex.UI.Helpers.ColumnOptions("CompanyName", Calvanex.I18N.Calvanex.Monitoring.Company),
                        new Calvanex.UI.Helpers.ColumnOptions("PlacementName", Calvanex.I18N.Calvanex.Monitoring.Placement),
                        new Calvanex.UI.Helpers.ColumnOptions("GroupName", Calvanex.I18N.Calvanex.Monitoring.Group),
                        new Calvanex.UI.Helpers.ColumnOptions("Appointments", Calvanex.I18N.Calvanex.Monitoring.Appointment),
                        new Calvanex.UI.Helpers.ColumnOptions("LastTimestamp", Calvanex.I18N.Calvanex.Monitoring.PreparationResultLastTimestamp),
                        new Calvanex.UI.Helpers.ColumnOptions("ProfileExamType", Calvanex.I18N.Calvanex.Prepare.IsUnscheduled)},
                    Actions = new Calvanex.UI.Helpers.RowAction[] { new Calvanex.UI.Helpers.TemplateAction("prepare-result-details-action"),},
                    TableActions = tableActions.ToArray()
                }, new {
                    @id = "search-results",
                });
                __output.Write("</div>\n    ");
            }
            // The theme-results dialog. Its header table shows ProfilesName from a separate small
            // view model, which is set from the clicked row before the theme data is requested.
            __output.Write("<div id=\"prepare-theme-results-dialog\">\n        <div class=\"block\">\n" +
                            "            <table class=\"form-table\" id=\"prepare-profiles-name\">\n                " +
                            "<tr class=\"last\">\n                    <th>");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.ProfilesName);
            __output.Write("</th>\n                    <td data-bind=\"text: $data.ProfilesName()\"></td>\n  " +
                    "              </tr>\n            </table>\n        </div>\n        \n        ");
            // The theme table has no SelectUrl; GetPrepareThemeResultsBy sets the URL before each
            // request. Rows are sorted by Timestamp, newest first, with paging off. Because
            // initialization is deferred, its script is written by TableInitializationScript after
            // this markup. OnReload calls ShowResults, so each completed load opens the dialog.
            this.Html.Table(new Calvanex.UI.Helpers.TableOptions {
                        OmitTemplates=true, 
                        DeferredInitializationScriptRendering=true, 
                        Sorting=true, 
                        DefaultSortAsc=false, 
                        Paging=false, 
                        OnReload="function() { ShowResults(); }", 
                        DefaultSortColumn="Timestamp", 
                        Columns=new Calvanex.UI.Helpers.ColumnOptions[] {
                                new Calvanex.UI.Helpers.ColumnOptions("ThemeName", Calvanex.I18N.Calvanex.Monitoring.Theme), 
                                new Calvanex.UI.Helpers.ColumnOptions("Timestamp", Calvanex.I18N.Calvanex.Monitoring.TimestampPreparationPassed)}}, 
                    new {
                        id = "prepare-theme-results-table",
                    });
            __output.Write("<div id=\"prepare-training-results-info\"></div>\n    </div>\n    \n    ");
            // Writes the deferred initialization for the theme table once its markup is already in
            // the output.
            this.Html.TableInitializationScript("prepare-theme-results-table");
            // submitForm ignores the range while AllEntities is unchecked. When it is checked,
            // both range inputs must validate: with RangeBegin emptied, .valid() fails and nothing
            // is posted. ShowResults uses the first loaded row to decide what to show: if it has
            // ThemeName the table is shown, and otherwise the training info line is shown instead.
            // It then opens the dialog. GetPrepareThemeResultsBy starts here by copying the row's
            // ProfilesName into the dialog's header model.
            __output.Write("<script type=\"text/javascript\">\n        function submitForm(form) {\n         " +
                    "   if (!$(\'#AllEntities\').prop(\'checked\') || ($(\'#RangeBegin\').valid() && $(\'#RangeE" +
                    "nd\').valid())) {\n                $(\'#StudyFlowIds\').val($(\'#study-flow-filte" +
                    "r\').val());\n                form.submit();\n            }\n        }\n\n        func" +
                    "tion ShowResults() {\n            var prepareTrainingResultsInfo = $(\'#prepare-traini" +
                    "ng-results-info\');\n            var prepareThemeResultsTable = $(\'#prepare-theme-resu" +
                    "lts-table\');\n\n            var data = prepareThemeResultsTable.data(\'viewModel\');\n" +
                    "\n            if (data.rows()[0].hasOwnProperty(\'ThemeName\')) {\n                prep" +
                    "areTrainingResultsInfo.addClass(\'hidden\');\n                prepareThemeResultsTab" +
                    "le.removeClass(\'hidden\');\n            } else {\n                prepareThemeResults" +
                    "Table.addClass(\'hidden\');\n                prepareTrainingResultsInfo.removeClass(\'h" +
                    "idden\');\n            }\n\n            $(\'#prepare-theme-results-dialog\').olimpdia" +
                    "log(\'open\');\n        }\n\n        function GetPrepareThemeResultsBy(prepareResults" +
                    ") {\n            var data = { PrepareResultId: prepareResults.Id() };\n            var" +
                    " prepareResultViewModel = $(\'#prepare-profiles-name\').data(\'prepareResultViewModel\');" +
                    "\n            prepareResultViewModel.ProfilesName(prepareResults.ProfilesName());\n" +
                    "\n            var prepareTrainingResultsInfo = $(\'#prepare-training-results-info\');\n" +
                    "            var message = \'");
            // The info line is built as the localized text, a space, the course name in double
            // quotes and a colon. The last timestamp is appended in a span through .text(), so it
            // goes in as text. For course X-1 the line reads: <text> "X-1": followed by the
            // timestamp span.
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.TimestampPreparationTrainingPassed);
            __output.Write(" \"\' + prepareResults.CourseNameWithCode()\n                + \'\": \';\n" +
                    "            var lastTimestamp = $(\'<span class=\"last-timestamp\"></span>\').text(prepareResults.LastTimestamp());\n            prepare" +
                    "TrainingResultsInfo.text(message).append(lastTimestamp);\n\n            var table = $(\'#prepare-theme-resu" +
                    "lts-table\').data(\'viewModel\');\n            table.setUrl(\'");
            // On each click the theme table is pointed at GetPrepareThemeResults. requestData then
            // sends the row's PrepareResultId, and the reload that follows triggers ShowResults.
            __output.Write(this.Url.Action("GetPrepareThemeResults"));
            // Ready handler. It binds the ProfilesName view model to the dialog's header table and
            // stores that model on the element, so GetPrepareThemeResultsBy can retrieve it later.
            __output.Write("\');\n            table.requestData(data);\n        }\n\n        $(function () {" +
                    "\n            var prepareResultViewModel = {\n                ProfilesName: ko.obs" +
                    "ervable()\n            };\n\n            $(\'#prepare-profiles-name\').data(\'prepare" +
                    "ResultViewModel\', prepareResultViewModel);\n\n            ko.applyBindings(prepare" +
                    "ResultViewModel, $(\'#prepare-profiles-name\')[0]);\n\n            $(\"#search-form\")." +
                    "collapsibleBlock({ headerText: \"");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.ResultsSearch);
            // Date inputs in the period row get a datepicker and an input mask whose last two year
            // digits are optional, so both dd.mm.yy and dd.mm.yyyy fit. The exam-area select
            // becomes a combobox.
            __output.Write("\" });\n            $(\"#search-form button, #protocol-form button\").olimpbutt" +
                    "on();\n            $(\"#period input\").datepicker({ changeMonth: true, changeYear:" +
                    " true }).mask(\"99.99.99?99\");\n            $(\"#" +
                    "exam-areas-list\").combobox();\n\n            setStartPositionForDateInputAfterFocus" +
                    "(\"#period input\");\n\n            $(\'#prepare-theme-results-dialog\').olimpdialog({" +
                    "\n                autoOpen: false,\n                draggable: false,\n                " +
                    "resizable: false,\n                modal: true,\n                title: \'");
            // The detail dialog is created closed, modal and fixed in place, with a single Close
            // button; ShowResults opens it.
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.PrepareThemeResultsDialogTitle);
            __output.Write("\',\n                buttons: {\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.Close);
            // markButton first resets every period link to normal weight, then bolds the given
            // element; with null it only resets. setPeriodWeek subtracts 6 days, so on the 10th it
            // yields the 4th to the 10th, seven days in all. setPeriodMonth and setPeriodYear step
            // back one month or year and then forward one day: on 15 March the month choice yields
            // 16 February to 15 March.
            __output.Write("\': function () {\n                        $(this).olimpdialog(\'close\');\n   " +
                    "                 }\n                }\n            });\n\n            var searchRe" +
                    "sultsModel = $(\'#search-results\').data(\'viewModel\');\n\n            var markButton =" +
                    " function (domElement) {\n                $(\".set-period-button\").css(\"font-weigh" +
                    "t\", \"normal\");\n\n                if (domElement)\n                    $(domElement" +
                    ").css(\"font-weight\", \"bold\");\n            }\n\n            var filterViewModel = {" +
                    "\n                searchData: {\n                    EmployeeFullName: ko.observa" +
                    "ble(),\n                    ExamArea: ko.observable(),\n                    CompanyNam" +
                    "e: ko.observable(),\n                    PlacementName: ko.observable(),\n            " +
                    "        StudyFlowIds: ko.observable(),\n                    AppointmentIds: ko.obse" +
                    "rvable(\'\'),\n                    GroupIds: ko.observable(\'\'),\n                    C" +
                    "ourseNameWithCode: ko.observable(),\n                    ProfileName: ko.observable(" +
                    "),\n                    DateBegin: ko.observable(),\n                    DateEnd: ko.ob" +
                    "servable(),\n                    SnilsValue: ko.observable(\'\'),\n                   " +
                    " IsUnscheduled: ko.observable(),\n                    __callback: function () {\n  " +
                    "                      if (!searchResultsModel.rowsCount()) {\n                      " +
                    "      $.Calvanex.showWarning(\'");
            // __callback lives inside searchData and shows a warning when the result table reports
            // zero rows. clearFilter passes it explicitly with its otherwise empty request.
            __output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);
            // applyFilter joins group ids with underscores: ids 3 and 7 give "3_7", and no
            // selection gives "". Appointment ids lose their two-character "a#" prefix and are
            // joined with "#", so a#12 and a#5 give "12#5". Course text and study-flow values are
            // read from their widgets, then searchData goes through ko.mapping.toJS into
            // requestData. clearFilter resets the fields, the widgets and all four pickers, hides
            // both view containers and requests the unfiltered list.
            __output.Write("\');\n                        }\n                    }\n                },\n" +
                    "                applyFilter: function () {\n                    var groupFilter" +
                    " = $(\"#scrolling-groups-filter-view\")[0];\n                    var groupSelected =" +
                    " groupFilter.selected;\n\n                    var groups = \"\";\n                   " +
                    " for (var i = 0; i < groupSelected.length; i++) {\n                        groups +" +
                    "= groupSelected[i].id + \"_\";\n                    }\n\n                    if (grou" +
                    "ps.length > 0)\n                        groups = groups.substring(0, groups.length " +
                    "- 1);\n\n                    this.searchData.GroupIds(groups);\n\n                 " +
                    "   var appointments = $(\"#scrolling-appointment-filter-view\")[0];\n                " +
                    "    var selected = appointments.selected;\n                    var appointmentIds =" +
                    " \"\";\n                    if (selected && selected.length > 0) {\n                  " +
                    "      for (var i = 0; i < selected.length; i++) {\n                            var it" +
                    "em = selected[i];\n                            appointmentIds += item.id.substring(" +
                    "\"a#\".length, item.id.length) + \"#\";\n                        }\n\n               " +
                    "         appointmentIds = appointmentIds.substring(0, appointmentIds.length - 1);\n" +
                    "                    }\n                    this.searchData.AppointmentIds(appointm" +
                    "entIds);\n                    this.searchData.CourseNameWithCode($(\'#courses-list\'" +
                    ").data(\'ui-multiselect\').getInputValueAsText());\n                    this.searchData" +
                    ".StudyFlowIds($(\'#study-flow-filter\').val());\n                    var data = ko.ma" +
                    "pping.toJS(this.searchData);\n                    searchResultsModel.requestData(da" +
                    "ta);\n                },\n                clearFilter: function () {\n                 " +
                    "   this.searchData.EmployeeFullName(\'\');\n                    this.searchData.Compa" +
                    "nyName(\'\');\n                    this.searchData.PlacementName(\'\');\n              " +
                    "      this.searchData.StudyFlowIds(\'\');\n                    this.searchData.Appoin" +
                    "tmentIds(\'\');\n                    this.searchData.SnilsValue(\'\');\n                " +
                    "    this.searchData.IsUnscheduled(false);\n                    this.searchData.CourseNameWithCode(\'\');\n                    $(\'#courses-list\').d" +
                    "ata(\'ui-multiselect\').clear();\n                    this.searchData.ProfileName(\'\'" +
                    ");\n                    $(\'#exam-areas-list\').combobox(\'select\');\n\n                 " +
                    "   var groupFilter = $(\'#scrolling-groups-filter\')[0];\n                    groupFil" +
                    "ter.items = [];\n\n                    var groupFilterView = $(\'#scrolling-groups-fil" +
                    "ter-view\')[0];\n                    groupFilterView.items = [];\n\n                   " +
                    " var appointmentFilter = $(\'#scrolling-appointment-filter\')[0];\n                    a" +
                    "ppointmentFilter.items = [];\n\n                    var appointmentFilterView = $(\'#sc" +
                    "rolling-appointment-filter-view\')[0];\n                    appointmentFilterView.it" +
                    "ems = [];\n\n                    $(\"#scrolling-appointment-filter-view-container\").hide()" +
                    ";\n                    $(\"#scrolling-groups-filter-view-container\").hide();\n          " +
                    "          $(\'#study-flow-filter\').data(\'ui-multiselect\').clear();\n                 " +
                    "   this.searchData.DateBegin(\"\");\n                    this.searchData.DateEnd(\"\");\n" +
                    "                    this.searchData.GroupIds(\"\");\n                    searchResultsMo" +
                    "del.requestData({ __callback: this.searchData.__callback });\n                },\n    " +
                    "            setPeriod: function (dateBegin, dateEnd, elementToMark) {\n                 " +
                    "   this.searchData.DateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n           " +
                    "         this.searchData.DateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n          " +
                    "          markButton(elementToMark);\n                },\n                setPeriodWee" +
                    "k: function (item, event) {\n                    var period = 6;\n                  " +
                    "  var dateBegin = new Date();\n                    dateBegin.setDate(dateBegin.getDa" +
                    "te() - period);\n                    this.setPeriod(dateBegin, new Date(), event.targ" +
                    "et);\n                },\n                setPeriodMonth: function (item, event) {\n    " +
                    "                var period = 1;\n                    var dateBegin = new Date();\n" +
                    "                    dateBegin.setMonth(dateBegin.getMonth() - period);\n                " +
                    "    dateBegin.setDate(dateBegin.getDate() + 1);\n                    this.setPeriod(da" +
                    "teBegin, new Date(), event.target);\n                },\n                setPeriodYear:" +
                    " function (item, event) {\n                    var period = 1;\n                    v" +
                    "ar dateBegin = new Date();\n                    dateBegin.setFullYear(dateBegin.getFu" +
                    "llYear() - period);\n                    dateBegin.setDate(dateBegin.getDate() + 1);\n" +
                    "                    this.setPeriod(dateBegin, new Date(), event.target);\n             " +
                    "   }\n            };\n\n            filterViewModel.searchData.DateBegin.subscribe(fun" +
                    "ction () {\n                markButton(null);\n            });\n\n            filterVie" +
                    "wModel.searchData.DateEnd.subscribe(function () {\n                markButton(null);\n" +
                    "            });\n\n            ko.applyBindings(filterViewModel, $(\'#search-form\')[0])" +
                    ";\n            var protocolViewModel = {\n                protocolExpanded: ko.observable(f" +
                    "alse),\n                toggleProtocolCollapse: function () {\n                    $(\'." +
                    "hide-elements\').removeClass(\'hide-elements\');\n                    this.protocolExpa" +
                    "nded(!this.protocolExpanded());\n                    return false;\n                }," +
                    "\n                AllResults: ko.observable(false),\n                RangeBegin: ko.ob" +
                    "servable(1),\n                RangeEnd: ko.observable(1000)\n            };\n\n       " +
                    "     $(\'#employee-name\').combobox({\n                minLength: 2,\n                dr" +
                    "opDown: false,\n                source: function (request, response) {\n              " +
                    "      $.post(\'");
            // protocolViewModel starts collapsed with AllResults off and the range 1 to 1000; each
            // toggle strips hide-elements and flips protocolExpanded. The employee combobox posts
            // the typed term to LookupEmployeeName once two characters are entered, and passes the
            // server reply straight to response.
            __output.Write(this.Url.Action("LookupEmployeeName"));
            __output.Write("\', { filter: request.term }, response);\n                }\n            });\n" +
                    "\n            $(\'#company-list\').combobox({\n                source: function (reque" +
                    "st, response) {\n                    $.post(\'");
            // The company combobox posts each typed term to LookupCompanyName and hands the reply
            // to response unchanged.
            __output.Write(this.Url.Action("LookupCompanyName"));
            __output.Write("\', { filter: request.term }, response);\n                }\n            });\n" +
                    "\n            $(\'#placement-list\').combobox({\n                source: function (req" +
                    "uest, response) {\n                    $.post(\'");
            // The placement combobox works the same way against LookupPlacementName.
            __output.Write(this.Url.Action("LookupPlacementName"));
            __output.Write("\', { filter: request.term }, response);\n                }\n            });\n" +
                    "\n            $(\'#courses-list\').multiselect({\n                createOnEnter: false," +
                    "\n                separator: \"#\",\n                url: \'");
            // The courses multiselect joins entries with "#" and loads suggestions from
            // LookupCoursesName. applyFilter reads its text through getInputValueAsText, and
            // clearFilter calls its clear method.
            __output.Write(this.Url.Action("LookupCoursesName"));
            __output.Write("\'\n            });\n\n            $(\'#profiles-name-list\').combobox({\n            " +
                    "    source: function (request, response) {\n                    $.post(\'");
            // The profile-name combobox posts typed terms to the LookupProflesName action of this
            // controller.
            __output.Write(this.Url.Action("LookupProflesName"));
            __output.Write("\', { filter: request.term }, response);\n                }\n            });\n" +
                    "\n            $(\'#study-flow-filter\').multiselect({\n                createOnEnter: f" +
                    "alse,\n                separator: \"#*#\",\n                url: \'");
            // Study-flow suggestions come from the Monitoring controller's LookupStudyFlowIds
            // action rather than this page's controller, and entries are joined with "#*#".
            __output.Write(this.Url.Action("LookupStudyFlowIds", "Monitoring"));
            __output.Write("\'\n            });\n\n            // appointments\n            $(\'#scrolling-app" +
                    "ointment-filter-modal\').olimpdialog({\n                autoOpen: false,\n             " +
                    "   width: 610,\n                title: \'");
            // Appointment picker dialog: created closed and modal, 610 pixels wide with a minimum
            // height of 310, titled with the appointment tree text.
            __output.Write(Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog);
            __output.Write("\',\n                resizable: false,\n                modal: true,\n          " +
                    "      minHeight: 310,\n                buttons: {\n                    \'");
            // Choose copies the picker's branches into the view-only tree and hides that tree's
            // container when nothing was chosen. It recomputes AppointmentIds as applyFilter does,
            // for example a#12 gives "12". It also sets expand to false and clearSearch to true on
            // the picker before closing.
            __output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            __output.Write("\': function () {\n                        $(\"#scrolling-appointment-filter-vi" +
                    "ew-container\").show();\n\n                        var appointmentFilter = $(\"#scro" +
                    "lling-appointment-filter\")[0];\n                        var appointmentFilterView" +
                    " = $(\"#scrolling-appointment-filter-view\")[0];\n\n                        appointmentFi" +
                    "lterView.items = appointmentFilter.branches;\n\n                        if (appo" +
                    "intmentFilterView.items.length === 0)\n                            $(\"#scrolling-ap" +
                    "pointment-filter-view-container\").hide();\n                        appointmentFilt" +
                    "er.expand = false;\n                        appointmentFilter.clearSearch = true;\n" +
                    "\n                        var selected = appointmentFilterView.selected;\n           " +
                    "             var appointmentIds = \"\";\n                        if (selected && selec" +
                    "ted.length > 0) {\n                            for (var i = 0; i < selected.length; i+" +
                    "+) {\n                                var item = selected[i];\n                         " +
                    "       appointmentIds += item.id.substring(\"a#\".length, item.id.length) + \"#\";\n    " +
                    "                        }\n\n                            appointmentIds = appointme" +
                    "ntIds.substring(0, appointmentIds.length - 1);\n                        }\n         " +
                    "               filterViewModel.searchData.AppointmentIds(appointmentIds);\n\n         " +
                    "               $(this).olimpdialog(\'close\');\n                    },\n               " +
                    "     \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // Cancel and onClose only reset expand and clearSearch, so the previous selection
            // stays. onOpen shows a spinner and posts to a fixed admin URL. It marks each returned
            // node whose id strictly equals a selected view item, so a#5 chosen earlier comes back
            // checked. It then hides the spinner and re-centres the dialog once the items are
            // loaded.
            __output.Write("\': function () {\n                        var appointmentFilter = $(\"#scroll" +
                    "ing-appointment-filter\")[0];\n                        appointmentFilter.expand = fa" +
                    "lse;\n                        appointmentFilter.clearSearch = true;\n                 " +
                    "       $(this).olimpdialog(\'close\');\n                    }\n                },\n     " +
                    "           onOpen: function (event) {\n                    var appointmentFilter = $" +
                    "(\"#scrolling-appointment-filter\")[0];\n                    var dialog = event.uiDia" +
                    "log[0];\n                    var spinerContainer = $(\'#scrolling-appointment-filter-" +
                    "modal\');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n          " +
                    "          $.post(\'/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUserWi" +
                    "thAppointments\', function (json) {\n                        var treeView = $(\"#scroll" +
                    "ing-appointment-filter-view\")[0];\n                        var selected = treeView.s" +
                    "elected;\n\n                        if (selected && selected.length > 0) {\n                " +
                    "            for (var i = 0; i < json.length; i++) {\n                                 " +
                    "   for (var j = 0; j < selected.length; j++) {\n                                      " +
                    "  if (selected[j].id === json[i].id) {\n                                            " +
                    "    json[i].selected = true;\n                                                break;\n" +
                    "                                            }\n                                    " +
                    "}\n                            }\n                        }\n\n                        a" +
                    "ppointmentFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(" +
                    "spinerContainer);\n                        $(dialog).position({ my: \"center center\", a" +
                    "t: \"center center\", of: window });\n                    });\n                },\n   " +
                    "             onClose: function () {\n                    var appointmentFilter = $(\"#sc" +
                    "rolling-appointment-filter\")[0];\n                    appointmentFilter.expand = fa" +
                    "lse;\n                    appointmentFilter.clearSearch = true;\n                }\n   " +
                    "         });\n\n            $(\'#scrolling-appointment-filter-btn\').click(function () {" +
                    "\n                $(\'.hide-elements\').removeClass(\'hide-elements\');\n                $(" +
                    "\'#scrolling-appointment-filter-modal\').olimpdialog(\'open\');\n            });\n\n        " +
                    "    // groups\n            $(\'#scrolling-groups-filter-modal\').olimpdialog({\n        " +
                    "        autoOpen: false,\n                width: 610,\n                title: \'");
            __output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);
            // Group picker dialog, built like the appointment one: Choose copies branches into the
            // view tree, hides an empty container and writes underscore-joined ids into GroupIds.
            // Cancel only closes. onOpen fetches groups from its own admin URL and pre-checks
            // returned nodes whose ids loosely equal (==) a selected view item.
            __output.Write("\',\n                resizable: false,\n                modal: true,\n         " +
                    "       minHeight: 310,\n                buttons: {\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            __output.Write("\': function () {\n                        $(\"#scrolling-groups-filter-view-cont" +
                    "ainer\").show();\n\n                        var groupFilter = $(\"#scrolling-groups-fil" +
                    "ter\")[0];\n                        var groupFilterView = $(\"#scrolling-groups-filte" +
                    "r-view\")[0];\n                        groupFilterView.items = groupFilter.branches;" +
                    "\n\n                        if (groupFilterView.items.length === 0)\n                   " +
                    "         $(\"#scrolling-groups-filter-view-container\").hide();\n\n                   " +
                    "     var groupSelected = groupFilterView.selected;\n\n                        var gro" +
                    "ups = \"\";\n                        for (var i = 0; i < groupSelected.length; i++) {\n" +
                    "                            groups += groupSelected[i].id + \"_\";\n                     " +
                    "   }\n\n                        if (groups.length > 0)\n                            grou" +
                    "ps = groups.substring(0, groups.length - 1);\n\n                        filterViewMode" +
                    "l.searchData.GroupIds(groups);\n\n                        $(this).olimpdialog(\'clos" +
                    "e\');\n                    },\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            __output.Write("\': function () {\n                        $(this).olimpdialog(\'close\');\n   " +
                    "                 }\n                },\n                onOpen: function (event) {" +
                    "\n                    var groupFilter = $(\"#scrolling-groups-filter\")[0];\n\n      " +
                    "              var spinerContainer = $(\'#scrolling-groups-filter-modal\');\n             " +
                    "       $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n                    var dialo" +
                    "g = event.uiDialog[0];\n                    $.post(\'/Admin/GroupsTreeData/GetScrollGro" +
                    "upsAssignedToCurrentSystemUser\', function (json) {\n                        var tree" +
                    "View = $(\"#scrolling-groups-filter-view\")[0];\n                        var selected = " +
                    "treeView.selected;\n\n                        if (selected && selected.length > 0) {" +
                    "\n                            for (var i = 0; i < json.length; i++) {\n                " +
                    "                for (var j = 0; j < selected.length; j++) {\n                           " +
                    "         if (selected[j].id == json[i].id) {\n                                       " +
                    "     json[i].selected = true;\n                                            break;\n    " +
                    "                                    }\n                                    }\n           " +
                    "                 }\n                        }\n\n                        groupFilter.i" +
                    "tems = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n" +
                    "                        $(dialog).position({ my: \"center center\", at: \"center center\"" +
                    ", of: window });\n                    });\n                }\n            });\n\n       " +
                    "     $(\'#scrolling-groups-filter-btn\').click(function () {\n                $(\'.hide-" +
                    "elements\').removeClass(\'hide-elements\');\n                $(\'#scrolling-groups-filte" +
                    "r-modal\').olimpdialog(\'open\');\n            });\n\n            protocolViewModel.toggl" +
                    "eProtocolLinkText = ko.computed(function () {\n                $(\'.hide-elements\').rem" +
                    "oveClass(\'hide-elements\');\n                return this.protocolExpanded() ? \'");
            // Knockout evaluates a computed as soon as it is created, so this one strips
            // hide-elements from the page when the ready handler reaches it, after the picker
            // containers have become closed dialogs. It shows the Hide text while protocolExpanded
            // is true and Show otherwise.
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.Hide);
            __output.Write("\' : \'");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.Show);
            // Binding happens only when the protocol form was rendered, which keeps the check made
            // by CanGenerateReport on the server consistent with the script.
            __output.Write("\';\n            }, protocolViewModel);\n\n            if ($(\'#protocol-form\').le" +
                    "ngth > 0)\n                ko.applyBindings(protocolViewModel, $(\'#protocol-form\')[0])" +
                    ";\n        });\n    </script>\n");
        }
        
        /// <summary>
        /// Installs __Render_Content as the render method of the content container, so that
        /// placeholder's output comes from that method instead of from child controls.
        /// </summary>
        private void __BuildControl_Content(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render_Content));
        }
        
        /// <summary>
        /// The order matters. The base setup comes first, then the string resource pointer, then
        /// the control tree, which sets the master page and the content templates. The dependencies
        /// prepared by the first constructor are attached last. ValidateInput then enables request
        /// validation, so form, query string and cookie values are checked for markup-like content
        /// when they are first read.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// A fixed value that identifies this page type to ASP.NET, which mixes it into view-state
        /// checks; changing it makes view state rendered with the old value fail validation.
        /// </summary>
        public override int GetTypeHashCode() {
            return 176733068;
        }
    }
}
