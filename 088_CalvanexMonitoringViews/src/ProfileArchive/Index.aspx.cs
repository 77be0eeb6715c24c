/*
 * Renders the profile-result archive page, which has a report-generation block, a collapsible
 * search filter, a paged results table, and the dialogs and browser script that drive them. The
 * constructor records the master page and the view as file dependencies once per type.
 * FrameworkInitialize then builds the control tree, attaching a style template and a content
 * template whose control draws itself through __Render_Content. That method writes markup in
 * document order, mostly inside one POST form aimed at ReportGenerator/Generate, and branches on
 * the model's permission flags. The embedded script creates a filter view model that feeds search
 * fields to the results table, and a report view model whose range fields gate the form
 * submission.
 */
#pragma warning disable 1591

namespace Calvanex.Monitoring.Views.ProfileArchive {
    
    
    /// <summary>
    ///IndexPage
    ///</summary>
    public class IndexPage : global::Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Monitoring.ViewModels.ProfileArchiveViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-type flag, shared by every instance, that lets only the constructor that sees it
        /// false compute and store the file dependency list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize; nothing in this class assigns
        /// it, so the default null is what reaches that call.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped file dependency list built once in the constructor and handed to
        /// AddWrappedFileDependencies on every FrameworkInitialize, so each instance reuses the
        /// same object.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Static backing store for the obsolete AutoHandlers property, so a value set through any
        /// instance is seen by all of them.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the app-relative path first, because file dependencies and relative URLs resolve
        /// against it. On the first construction it also fills the shared dependency list with two
        /// entries: the master page and this view.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/ProfileArchive/Index.aspx";
            if ((global::Calvanex.Monitoring.Views.ProfileArchive.IndexPage.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Monitoring.master";
                dependencies[1] = "~/Views/ProfileArchive/Index.aspx";
                // The wrapped form is stored before the flag is set, so a later instance never
                // sees the flag true while the list is still null.
                global::Calvanex.Monitoring.Views.ProfileArchive.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Monitoring.Views.ProfileArchive.IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Overrides the page framework's auto-handler bit field, redirecting it to the static
        /// field so that reads and writes are shared across instances.
        /// </summary>
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Monitoring.Views.ProfileArchive.IndexPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Monitoring.Views.ProfileArchive.IndexPage.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication that is serving the current request context.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// A direct cast, so the request's profile must be a DefaultProfile; any other ProfileBase
        /// type raises InvalidCastException when this property is read.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Builds the page's control tree from the markup. It sets the master page, registers the
        /// two content templates by their placeholder names, and adds the whitespace literals that
        /// sit between them. It is called from FrameworkInitialize, which is early enough for
        /// MasterPageFile to be assigned, since ASP.NET rejects that assignment after PreInit.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Monitoring.Views.ProfileArchive.IndexPage @__ctrl) {
            this.MasterPageFile = "/Views/Shared/Monitoring.master";
            // Runs the culture hook during initialization, before any rendering reads
            // CultureInfo.CurrentUICulture; both group pickers pass that culture's Name as their
            // Locale.
            this.InitializeCulture();
            // The placeholder named Calvanex_Monitoring_Css is filled by a template whose only
            // content is the stylesheet rule defining hide-elements.
            this.AddContentTemplate("Calvanex_Monitoring_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_19)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

#line 2 "..\..\ProfileArchive\Index.aspx"
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));

#line default
#line hidden
            // The main placeholder is filled by a template whose control does not hold parsed
            // children; __BuildControl_Content gives it a render delegate, and that delegate
            // writes the whole page body.
            this.AddContentTemplate("Calvanex_Monitoring_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content)));

#line 26 "..\..\ProfileArchive\Index.aspx"
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));

#line default
#line hidden
        }
        
        /// <summary>
        /// Template body for the style placeholder; the master page instantiates it into its
        /// container control.
        /// </summary>
        private void @__BuildControl__bctrl_19(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));

#line 3 "..\..\ProfileArchive\Index.aspx"
            // Defines hide-elements as display:none. Several blocks start with this class so they
            // stay hidden until script removes it. The script removes it from the whole document
            // when the report section is toggled, the profile dialog opens, or the group picker
            // button is clicked.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }" +
                    "\n    </style>\n"));

#line default
#line hidden
        }
        
        /// <summary>
        /// Writes the page body straight to the output writer in markup order. Helper calls such as
        /// RenderPartial, RenderAction and the table and scrolling helpers write into the response
        /// themselves, which is why their results are not passed to __output. Knockout bindings,
        /// element ids and field names written here must match the script written at the end of
        /// this method.
        /// </summary>
        private void @__Render_Content(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {

#line 28 "..\..\ProfileArchive\Index.aspx"
            __output.Write("\n    ");

#line default
#line hidden

#line 29 "..\..\ProfileArchive\Index.aspx"
            // Passes the Platform object and this path to RenderExtensions, before any of the
            // partials and markup below are written.
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.@Platform, "/valritia-webcomponents");

#line default
#line hidden

#line 30 "..\..\ProfileArchive\Index.aspx"
            global::System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((global::System.Web.Mvc.HtmlHelper)(this.@Html)), "ProfileResultInfo");

#line default
#line hidden

#line 31 "..\..\ProfileArchive\Index.aspx"
            ((global::System.Web.Mvc.HtmlHelper)(this.@Html)).EnableClientValidation();

#line default
#line hidden

#line 31 "..\..\ProfileArchive\Index.aspx"
            // Renders the mass-add partial with a fresh model whose Url points at
            // ProfileResult/GetEmployeesByIds. The strongly typed helper cast is needed because
            // this partial is given an explicit model instead of inheriting the page's.
            global::System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((global::System.Web.Mvc.HtmlHelper<Calvanex.Monitoring.ViewModels.ProfileArchiveViewModel>)(this.@Html)), "~/Calvanex.Monitoring/Views/Monitoring/MassAddEmployeesToStudyFlow.ascx", new global::Calvanex.Monitoring.ViewModels.MassAddEmployeesToStudyFlowModel() {
                Url = this.@Url.@Action("GetEmployeesByIds", "ProfileResult")});

#line default
#line hidden
            
            #line 35 "..\..\ProfileArchive\Index.aspx"
            // Opens a POST form to ReportGenerator/Generate with browser autocomplete switched
            // off. Disposing the returned object at the end of the using block writes the closing
            // form tag, so the report block, the filter table and the results table, including its
            // row checkboxes, all post together.
            using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(this.@Html, "Generate", "ReportGenerator", global::System.Web.Mvc.FormMethod.Post, new {autocomplete = "off"})) {
                
            
            #line default
            #line hidden
            
            #line 36 "..\..\ProfileArchive\Index.aspx"
                 // The whole report block, including the all-results checkbox and range inputs,
                 // exists only when AllowGenerateReport is true. Later script checks whether
                 // #report-block is present before binding the report view model.
                 if (this.@Model.@AllowGenerateReport) {
                
            
            #line default
            #line hidden
            
            #line 38 "..\..\ProfileArchive\Index.aspx"
                      __output.Write("<div id=\"report-block\">\n            <h1>\n                ");

            
            #line default
            #line hidden
            
            #line 40 "..\..\ProfileArchive\Index.aspx"
                  __output.Write(Calvanex.I18N.Calvanex.ProfileArchive.ReportGeneration);

            
            #line default
            #line hidden
            // The two hidden sort inputs are empty when rendered; submitForm fills them from the
            // results table's current sorting just before posting. The options table starts hidden
            // by both the CSS class and the reportExpanded binding. Removing the class alone does
            // not show it; reportExpanded must also be true.
            __output.Write(" \n                (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleReportLinkText, click: toggleReportCollapse\"></a>)\n" +
                    "            </h1>\n            <div class=\"block\">\n" +
                    "                <input type=\"hidden\" name=\"ProfilesProtocolModel.SortColumn\" id=\"sort-column\"/>\n" +
                    "                <input type=\"hidden\" name=\"ProfilesProtocolModel.SortAsc\" id=\"sort-asc\"/>\n" +
                    "                <table class=\"form-table hide-elements\" data-bind=\"visible: reportExpanded\">\n" +
                    "                    <tr class=\"first\">\n                        <th>");

            
            #line default
            #line hidden

            
            #line 47 "..\..\ProfileArchive\Index.aspx"
                       __output.Write(Calvanex.I18N.Calvanex.Report.ProtocolTemplate);

            
            #line default
            #line hidden
            __output.Write("</th> \n                        <td>\n                            ");

            
            #line default
            #line hidden
            
            #line 49 "..\..\ProfileArchive\Index.aspx"
                       // Writes the output of the ProfilesProtocolManager InPlace child action
                       // directly into the protocol-template cell.
                       global::System.Web.Mvc.Html.ChildActionExtensions.RenderAction(((global::System.Web.Mvc.HtmlHelper)(this.@Html)), "InPlace", "ProfilesProtocolManager");

            
            #line default
            #line hidden
            __output.Write("</td>\n                    </tr>\n                    <tr>\n                        <th>");

            
            #line default
            #line hidden

            
            #line 52 "..\..\ProfileArchive\Index.aspx"
                       __output.Write(Calvanex.I18N.Calvanex.ProfileArchive.ForAllResults);

            
            #line default
            #line hidden
            __output.Write("</th>\n                        <td class=\"checkbox\">\n                            ");

            
            #line default
            #line hidden

            
            #line 54 "..\..\ProfileArchive\Index.aspx"
                        // The id produced from the m.AllEntities expression is AllEntities, and
                        // submitForm reads that id to decide whether the range must validate. The
                        // standard helper also emits a hidden false input alongside the checkbox.
                        // The data_bind key is written as a data-bind attribute tied to
                        // reportViewModel.allResults.
                        __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.@Html, m=> m.@AllEntities, new {data_bind = "checked: allResults", style = "margin-right: 10px; vertical-align: middle;", name = "ProfilesProtocolModel.AllEntities"}));

            
            #line default
            #line hidden
            // Validation message slots for the two range fields, shown only while allResults is
            // checked. Client validation was enabled earlier in this method, so .valid() calls in
            // the script can fill these spans.
            __output.Write("\n                            <div class=\"visible-inline-block\" data-bind=\"visible: allResults\">\n" +
                    "                                    <div class=\"calvanex-validation-error\">\n" +
                    "                                        <span class=\"field-validation-valid\" data-valmsg-for=\"ProfilesProtocolModel.RangeBegin\" data-valmsg-replace=\"true\"></span>\n" +
                    "                                    </div>\n" +
                    "                                    <div class=\"calvanex-validation-error\">\n" +
                    "                                        <span class=\"field-validation-valid\" data-valmsg-for=\"ProfilesProtocolModel.RangeEnd\" data-valmsg-replace=\"true\"></span>\n" +
                    "                                    </div>\n" +
                    "                                    <label>");

            
            #line default
            #line hidden

            
            #line 61 "..\..\ProfileArchive\Index.aspx"
                       __output.Write(Calvanex.I18N.Calvanex.Monitoring.RangeBeginName);

            
            #line default
            #line hidden
            __output.Write("</label>\n                                    ");

            
            #line default
            #line hidden

            
            #line 62 "..\..\ProfileArchive\Index.aspx"
                               // The input id is RangeBegin, taken from the expression, and it is
                               // two-way bound to reportViewModel.RangeBegin, which starts at 1.
                               // submitForm and the range subscriptions validate it through that
                               // id.
                               __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.@Html, m => m.@RangeBegin, new { Name = "ProfilesProtocolModel.RangeBegin", data_bind = "value: RangeBegin", style = "border: 1px solid #ccc;"}));

            
            #line default
            #line hidden
            __output.Write("\n                                    <label>");

            
            #line default
            #line hidden

            
            #line 63 "..\..\ProfileArchive\Index.aspx"
                       __output.Write(Calvanex.I18N.Calvanex.Monitoring.RangeEndName);

            
            #line default
            #line hidden
            __output.Write("</label>\n                                    ");

            
            #line default
            #line hidden

            
            #line 64 "..\..\ProfileArchive\Index.aspx"
                               // Same as the start field but bound to RangeEnd, which starts at
                               // 1000. With the defaults unchanged, a report for all results
                               // covers entries 1 to 1000.
                               __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.@Html, m => m.@RangeEnd, new { Name = "ProfilesProtocolModel.RangeEnd", data_bind = "value: RangeEnd", style = "border: 1px solid #ccc;"}));

            
            #line default
            #line hidden
            // The button is type=button, so a click does not submit the form directly; it calls
            // submitForm, which checks the range and copies the sort state before posting.
            __output.Write("\n                            </div>\n                        </td>\n                    </tr>\n" +
                    "                    <tr class=\"last\">\n                        <td colspan=\"2\">\n" +
                    "                            <button type=\"button\" onclick =\"submitForm(this.form);\">");

            
            #line default
            #line hidden

            
            #line 70 "..\..\ProfileArchive\Index.aspx"
                           __output.Write(Calvanex.I18N.Calvanex.ProfileArchive.Generate);

            
            #line default
            #line hidden
            __output.Write("</button>\n                        </td>\n                    </tr>\n                " +
                    "</table>\n            </div>\n        </div>\n    ");

            
            #line default
            #line hidden

            
            #line 76 "..\..\ProfileArchive\Index.aspx"
                }

            
            #line default
            #line hidden
            // Hidden host for the editable group tree. Its container,
            // scrolling-groups-filter-modal, later becomes a dialog that the group button opens.
            __output.Write("<div class=\"hide-elements\">\n        ");

            
            #line default
            #line hidden

            
            #line 78 "..\..\ProfileArchive\Index.aspx"
   // Renders the selectable group tree with search, buttons, a height of 500 and the current UI
   // culture. Its element id, scrolling-groups-filter, is the one whose items and branches the
   // group dialog script reads and writes.
   global::Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.@Html, new global::Calvanex.UI.LearningCenter.Helpers.ScrollingOptions { Id = "scrolling-groups-filter", ScrollingContainerId = "scrolling-groups-filter-modal", Search = true, Buttons = true, Height = 500, Locale = System.Globalization.CultureInfo.CurrentUICulture.Name } );

            
            #line default
            #line hidden
            __output.Write("</div>\n\n\n    <h1>");

            
            #line default
            #line hidden

            
            #line 81 "..\..\ProfileArchive\Index.aspx"
          __output.Write(Calvanex.I18N.Calvanex.ProfileArchive.Results);

            
            #line default
            #line hidden
            // The search form starts with hide-elements; the script later wraps it in a
            // collapsible block whose header shows the ResultsSearch text.
            __output.Write("</h1>\n    <div class=\"block\">\n        <div id=\"search-form\" class=\"hide-element" +
                    "s\">\n            <table class=\"form-table\">\n                <tr class=\"first\">" +
                    "\n                    <th>");

            
            #line default
            #line hidden

            
            #line 85 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Monitoring.FullName);

            
            #line default
            #line hidden
            // The employee-name input is turned into an autocomplete combobox by the script and is
            // bound to searchData.EmployeeFullName. That observable is seeded from the model, so a
            // name passed to the page appears pre-filled.
            __output.Write("</th>\n                    <td>\n                        <input id=\"employee-name\"\r\n" +
                    "                            type=\"text\" \r\n" +
                    "                            data-bind=\"value: searchData.EmployeeFullName\"\r\n" +
                    "                            Name = \"ProfilesProtocolModel.EmployeeFullName\" /></td>\n" +
                    "                </tr>\n                <tr>\n                    <th>");

            
            #line default
            #line hidden

            
            #line 94 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Report.ProtocolNumbers);

            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td>\n                        <input id=\"protocol-number\" \r\n" +
                    "                                style=\"width: 100%;\"\r\n" +
                    "                                type=\"text\" \r\n" +
                    "                                data-bind=\"value: searchData.ProtocolNumber\"\r\n" +
                    "                                Name = \"ProfilesProtocolModel.ProtocolNumbers\"/>\n" +
                    "                    </td>\n                </tr>\n                <tr>\n                    <th>");

            
            #line default
            #line hidden

            
            #line 104 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Employee.StudyFlow);

            
            #line default
            #line hidden
            // The study-flow input becomes a multiselect, with #*# as its separator and
            // LookupStudyFlowIds as its lookup URL. applyFilter reads its raw value into
            // searchData.StudyFlowIds right before each search.
            __output.Write("</th>\n                    <td>\n" +
                    "                        <input id=\"study-flow-filter\" name=\"ProfilesProtocolModel.StudyFlowIdString\" type=\"text\" data-bind=\"value: searchData.StudyFlowIds\" />\n" +
                    "                    </td>\n                </tr>\n                <tr>\n                    <th>");

            
            #line default
            #line hidden

            
            #line 109 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Monitoring.Snils);

            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td>\n" +
                    "                        <input id=\"snils-value\" style=\"width: 100%\" name=\"ProfilesProtocolModel.SnilsValue\" type=\"text\" data-bind=\"value: searchData.SnilsValue\" />\n" +
                    "                    </td>\n                </tr>\n                <tr>\n                    <th>");

            
            #line default
            #line hidden

            
            #line 114 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Monitoring.ProfileType);

            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td>\n                        ");

            
            #line default
            #line hidden

            
            #line 116 "..\..\ProfileArchive\Index.aspx"
                   // Uses the platform's own DropDownListFor overload with an attribute
                   // dictionary. The dictionary form lets the id be set to profile-type, which the
                   // script turns into a combobox and clearFilter resets.
                   __output.Write(global::Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor(this.@Html, m=>m.@ProfileType, new global::System.Collections.Generic.Dictionary<string, object>() { {"id", "profile-type"}, { "data-bind", "value: searchData.ProfileType" }, { "Name", "ProfilesProtocolModel.ProfileType" }}));

            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n    " +
                    "                <th>");

            
            #line default
            #line hidden

            
            #line 122 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Monitoring.Group);

            
            #line default
            #line hidden
            // The hidden GroupIdsString field mirrors searchData.GroupIds. That is an
            // underscore-joined id list built from the view-only group tree, either when the group
            // dialog is confirmed or when a search is run.
            __output.Write("</th>\n                    <td>\n" +
                    "                        <input type=\"hidden\" name=\"ProfilesProtocolModel.GroupIdsString\" data-bind=\"value: searchData.GroupIds\"/>\n" +
                    "                        ");

            
            #line default
            #line hidden

            
            #line 125 "..\..\ProfileArchive\Index.aspx"
   // View-only tree showing the chosen groups, at width 800. Its button link id,
   // scrolling-groups-filter-btn, opens the editable group dialog, and applyFilter reads this
   // tree's selected list to build GroupIds.
   global::Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.@Html, new global::Calvanex.UI.LearningCenter.Helpers.ScrollingOptions { Id = "scrolling-groups-filter-view", ScrollingContainerId = "scrolling-groups-filter-view-container", ButtonLinkId = "scrolling-groups-filter-btn", ButtonLinkTitle = Calvanex.I18N.Domain.Group.TitleTreeDialog, Width = 800, ViewOnly = true, Locale = System.Globalization.CultureInfo.CurrentUICulture.Name } );

            
            #line default
            #line hidden
            __output.Write("</td>\n                </tr>\n                <tr>\n                    <t" +
                    "h>");

            
            #line default
            #line hidden

            
            #line 128 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Monitoring.ProfileTags);

            
            #line default
            #line hidden
            // The tags input becomes a multiselect with #**# as its separator. applyFilter copies
            // its text value into searchData.ProfileTags, because the widget does not write
            // through the value binding by itself.
            __output.Write("</th>\n                    <td>\n                        <input id=\"profiles-tags-list-filter\" \r\n" +
                    "                            type=\"text\" \r\n" +
                    "                            data-bind=\"value: searchData.ProfileTags\"\r\n" +
                    "                            Name = \"ProfilesProtocolModel.ProfileTags\"/>\n" +
                    "                    </td>\n                </tr>\n                <tr id=\"period\">\n" +
                    "                    <th class=\"period-head\">");

            
            #line default
            #line hidden

            
            #line 136 "..\..\ProfileArchive\Index.aspx"
                       __output.Write(Calvanex.I18N.Calvanex.Monitoring.Period);

            
            #line default
            #line hidden
            // The week, month and year links call the period setters. Each setter fills both date
            // fields and then bolds only the clicked link.
            __output.Write("</th>\n                    <td class=\"date-span\">\n                        <div class=\"set-period-menu\">\n" +
                    "                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodWeek\">");

            
            #line default
            #line hidden

            
            #line 138 "..\..\ProfileArchive\Index.aspx"
                                                                                                 __output.Write(Calvanex.I18N.Calvanex.Monitoring.Week);

            
            #line default
            #line hidden
            __output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind" +
                    "=\"click: setPeriodMonth\">");

            
            #line default
            #line hidden

            
            #line 139 "..\..\ProfileArchive\Index.aspx"
                                                                                                  __output.Write(Calvanex.I18N.Calvanex.Monitoring.Month);

            
            #line default
            #line hidden
            __output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind" +
                    "=\"click: setPeriodYear\">");

            
            #line default
            #line hidden

            
            #line 140 "..\..\ProfileArchive\Index.aspx"
                                                                                                 __output.Write(Calvanex.I18N.Calvanex.Monitoring.Year);

            
            #line default
            #line hidden
            __output.Write("</a>\n                        </div>\n                        <div>\n        " +
                    "                    <span>");

            
            #line default
            #line hidden

            
            #line 143 "..\..\ProfileArchive\Index.aspx"
                             __output.Write(Calvanex.I18N.Calvanex.Monitoring.PeriodBegin);

            
            #line default
            #line hidden
            // The date inputs inside #period get a datepicker with month and year menus and a
            // 99.99.99?99 input mask, where the last two digits are optional.
            __output.Write("</span>\n                            <input type=\"text\" data-bind=\"value: searc" +
                    "hData.DateBegin\" Name =\"ProfilesProtocolModel.DateBegin\" />\n                 " +
                    "           <span>");

            
            #line default
            #line hidden

            
            #line 145 "..\..\ProfileArchive\Index.aspx"
                             __output.Write(Calvanex.I18N.Calvanex.Monitoring.PeriodEnd);

            
            #line default
            #line hidden
            __output.Write("</span>\n                            <input type=\"text\" data-bind=\"value: searc" +
                    "hData.DateEnd\" Name =\"ProfilesProtocolModel.DateEnd\" />\n                        " +
                    "</div>\n                    </td>\n                </tr>\n                <tr>" +
                    "\n                    <th style=\"white-space: normal; width: 200px;\">");

            
            #line default
            #line hidden

            
            #line 149 "..\..\ProfileArchive\Index.aspx"
                                                               __output.Write(Calvanex.I18N.Calvanex.Monitoring.ShowEmployeeWithoutGroup);

            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");

            
            #line default
            #line hidden

            
            #line 151 "..\..\ProfileArchive\Index.aspx"
                    // Bound to searchData.ShowEmployeeWithoutGroup, which clearFilter resets to
                    // false.
                    __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.@Html, m=>m.@ShowEmployeeWithoutGroup, new {data_bind = "checked: searchData.ShowEmployeeWithoutGroup", name = "ProfilesProtocolModel.ShowEmployeeWithoutGroup"}));

            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n     " +
                    "               <th style=\"white-space: normal; width: 200px;\">");

            
            #line default
            #line hidden

            
            #line 155 "..\..\ProfileArchive\Index.aspx"
                                                               __output.Write(Calvanex.I18N.Calvanex.Monitoring.ShowExceededAttempts);

            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        ");

            
            #line default
            #line hidden

            
            #line 157 "..\..\ProfileArchive\Index.aspx"
                    __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.@Html, m=>m.@ShowAttemptsExceeded, new {data_bind = "checked: searchData.ShowAttemptsExceeded", name = "ProfilesProtocolModel.ShowAttemptsExceeded"}));

            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                \n            " +
                    "    ");

            
            #line default
            #line hidden

            
            #line 160 "..\..\ProfileArchive\Index.aspx"
                 // The proctoring filter row is written only when AllowProctoring is true. The
                 // combobox call for .proctoringStatus-options near the end of the script is
                 // guarded by the same flag, so it only ever targets a row that exists.
                 if (this.@Model.@AllowProctoring) {
                
            
            #line default
            #line hidden
            __output.Write("<tr>\n                    <th>");

            
            #line default
            #line hidden

            
            #line 161 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Report.ProctoringResult);

            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td>\n                        ");

            
            #line default
            #line hidden

            
            #line 163 "..\..\ProfileArchive\Index.aspx"
                   // The server passes an empty item list; the options are filled in the browser
                   // from ProctoringStatusOptions. The options caption shows the All text and maps
                   // to an empty value.
                   __output.Write(global::System.Web.Mvc.Html.SelectExtensions.DropDownListFor(this.@Html, m=>m.@ProctoringStatus, new global::System.Collections.Generic.List<global::System.Web.Mvc.SelectListItem>(), new { data_bind = "options: ProctoringStatusOptions,optionsText: 'name',optionsValue: 'value',optionsCaption: ProctoringStatusCaption,value: searchData.ProctoringStatus" , @class = "proctoringStatus-options"}));

            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                ");

            
            #line default
            #line hidden

            
            #line 165 "..\..\ProfileArchive\Index.aspx"
                }

            
            #line default
            #line hidden
            __output.Write("<tr>\n                    <th>");

            
            #line default
            #line hidden

            
            #line 166 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Report.Result);

            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td>\n                        ");

            
            #line default
            #line hidden

            
            #line 168 "..\..\ProfileArchive\Index.aspx"
                   // Options are filled in the browser from passedCourseFilterOptions, whose
                   // values are the strings "true" and "false"; the All caption leaves IsPassed
                   // empty.
                   __output.Write(global::System.Web.Mvc.Html.SelectExtensions.DropDownListFor(this.@Html, m=>m.@IsPassed, new global::System.Collections.Generic.List<global::System.Web.Mvc.SelectListItem>(), new { data_bind = "options: passedCourseFilterOptions,optionsText: 'name',optionsValue: 'value',optionsCaption: passedCourseFilterCaption,value: searchData.IsPassed" , @class = "success-options"}));

            
            #line default
            #line hidden
            __output.Write("\n                    </td>\n                </tr>\n                <tr>\n   " +
                    "                 <th>");

            
            #line default
            #line hidden

            
            #line 171 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Appointment.Profiles);

            
            #line default
            #line hidden
            __output.Write("</th>\n                    <td>\n                        <div style=\"width: 130px; display: inline-block\">\n" +
                    "                            <a id=\"profiles-dialog-btn\" class=\"action icon icon-pencil-active\" style=\"font-size: inherit; cursor: pointer; margin-bottom: 5px;\">\n" +
                    "                                <span style=\"margin-left: 20px; white-space: nowrap;\">");

            
            #line default
            #line hidden

            
            #line 174 "..\..\ProfileArchive\Index.aspx"
                                                                                  __output.Write(Calvanex.I18N.Calvanex.Appointment.ProfilesChoose);

            
            #line default
            #line hidden
            // The hidden ProfileNames field posts JoinedProfileNames, which is the chosen profile
            // ids joined with #*#. For example, ids 4 and 7 post as "4#*#7".
            __output.Write("</span>\n                            </a>\n                            <input " +
                    "type=\"hidden\" name=\"ProfilesProtocolModel.ProfileNames\" data-bind=\"value: Joine" +
                    "dProfileNames\"/>\n                        </div>\n                        <span dat" +
                    "a-bind=\"text: \'(\' + \'");

            
            #line default
            #line hidden

            
            #line 177 "..\..\ProfileArchive\Index.aspx"
                                            __output.Write(Calvanex.I18N.Calvanex.Appointment.ProfileCountTitle);

            
            #line default
            #line hidden
            // The span's text binding builds "(" + title + count + ")" in the browser.
            // profileCount is set only by the profile dialog's choose button and by clearFilter.
            __output.Write(" \' + profileCount() + \')\'\"></span>\n                    </td>\n                <" +
                    "/tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n " +
                    "                       <button id=\"search\" type=\"button\" data-bind=\"click: appl" +
                    "yFilter\">");

            
            #line default
            #line hidden

            
            #line 180 "..\..\ProfileArchive\Index.aspx"
                                                                                                        __output.Write(Calvanex.I18N.Calvanex.Monitoring.Search);

            
            #line default
            #line hidden
            // Search calls applyFilter and Clear calls clearFilter. Both send searchData to the
            // results table's requestData, so neither posts the surrounding form.
            __output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clea" +
                    "rFilter\">");

            
            #line default
            #line hidden

            
            #line 181 "..\..\ProfileArchive\Index.aspx"
                                                                                         __output.Write(Calvanex.I18N.Calvanex.Monitoring.Clear);

            
            #line default
            #line hidden
            __output.Write("</button>\n                    </td>\n                </tr>\n            </tab" +
                    "le>\n        </div>\n    ");

            
            #line default
            #line hidden

            
            #line 186 "..\..\ProfileArchive\Index.aspx"
                     // Column definitions for the results table. The fourth entry, ExamAreas, sits
                     // at index 3, which the next statement relies on.
                     global::Calvanex.UI.Helpers.ColumnOptions[] columns = new global::Calvanex.UI.Helpers.ColumnOptions[] {
           new global::Calvanex.UI.Helpers.ColumnOptions("DatePassed", Calvanex.I18N.Calvanex.Monitoring.DatePassed, null, true),
           new global::Calvanex.UI.Helpers.ColumnOptions("ProfileName", Calvanex.I18N.Calvanex.Monitoring.Profile, null, true),
           new global::Calvanex.UI.Helpers.ColumnOptions("IsPreliminaryExamRequired", Calvanex.I18N.Calvanex.Monitoring.PreliminaryExam, null, false){TemplateId = "preliminary-exam"},
           new global::Calvanex.UI.Helpers.ColumnOptions("ExamAreas", Calvanex.I18N.Calvanex.Monitoring.ExamArea, null, false),
           new global::Calvanex.UI.Helpers.ColumnOptions("ProtocolNumber", Calvanex.I18N.Calvanex.Monitoring.ProtocolNumber, null, true){TemplateId = "protocol-number-column"},
           new global::Calvanex.UI.Helpers.ColumnOptions("IsPassed", Calvanex.I18N.Calvanex.Report.Result, null, true)
                     };
                     // Drops the exam-area column by reference when the model hides it, so six
                     // columns become five. ToArray runs before the assignment completes, so
                     // columns[3] inside the lambda still refers to the original array's ExamAreas
                     // entry.
                     if (!this.@Model.@ShowExamArea)
                         columns = global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Where(columns, c => c != columns[3]));

            
            #line default
            #line hidden

            
            #line 197 "..\..\ProfileArchive\Index.aspx"
      // Renders the results table with id search-results. The script later fetches this table's
      // view model to call requestData, rowsCount, sorting and selection. Rows are grouped by
      // EmployeeIdAsString, 50 rows are shown per page, and the initial sort is DatePassed.
      global::Calvanex.UI.Helpers.TableHelpers.Table(this.@Html, new global::Calvanex.UI.Helpers.TableOptions {
                // The initial data URL carries the model's employee full name as term, so the
                // first load matches the name pre-filled in the filter's EmployeeFullName.
                SelectUrl = this.@Url.@Action("GetAll", "ProfileResult", new {term = ((global::Calvanex.Reporting.ProfilesProtocolModel)(this.@Model.@ProfilesProtocolModel)).@EmployeeFullName}),
                GroupBy = "EmployeeIdAsString",
                PagingDefaultSize = 50,
                Columns = columns,
                Checkboxes = this.Model.AllowGenerateReport || this.Model.AllowMassDelete || this.Model.AllowStudyFlow,
                RowsHighlighting = true,
                CheckboxesName = "ProfilesProtocolModel.ProfileResults",
                DefaultSortColumn = "DatePassed",
                Actions = new global::Calvanex.UI.Helpers.RowAction[] { new global::Calvanex.UI.Helpers.TemplateAction("profile-result-info") },
                TableActions = new global::Calvanex.UI.Helpers.TableAction[] {
               new global::Calvanex.UI.Helpers.MassDeleteAction(this.Url.Action("MassDelete", "ProfileResult"), Calvanex.I18N.Calvanex.ProfileArchive.ConfirmDelete, Calvanex.I18N.Calvanex.ProfileArchive.Delete) { Disabled = !this.Model.AllowMassDelete },
                    new global::Calvanex.UI.Helpers.CustomTableAction("MassAddEmployeesToStudyFlow", string.Empty, Calvanex.I18N.Calvanex.Monitoring.AddToStudyFlow, null, new {id = "archive-open-mass-add-employees-to-study-flow-dialog-button"})
                }
            }, new { id = "search-results" });

            
            #line default
            #line hidden
            __output.Write("</div>\n\n    ");

            
            #line default
            #line hidden

            
            #line 215 "..\..\ProfileArchive\Index.aspx"
                }

            
            #line default
            #line hidden
            // After the form closes, the client-side row templates are written. preliminary-exam
            // shows a success icon when IsPreliminaryExamRequired is true, and
            // protocol-number-column is referenced by that column's TemplateId.
            __output.Write("<script type=\"text/html\" id=\"preliminary-exam\">\n" +
                    "        <div class=\"center-block icon\"  data-bind=\"css: { 'icon-success': $data.IsPreliminaryExamRequired }\"></div>\n" +
                    "    </script>\n\n" +
                    "    <script type=\"text/html\" id=\"protocol-number-column\">\n" +
                    "        <a data-bind=\"attr: { href: $data.ProtocolPath }, visible: $data.RenderProtocolLink\" title=\"");

            
            #line default
            #line hidden

            
            #line 220 "..\..\ProfileArchive\Index.aspx"
                                                                              __output.Write(Calvanex.I18N.Calvanex.Monitoring.DownloadProtocolFile);

            
            #line default
            #line hidden
            // When RenderProtocolLink is true, the protocol number is shown as a download link to
            // ProtocolPath. When it is exactly false, the number is shown as plain text.
            __output.Write("\">\n            <span data-bind=\"text: $data.ProtocolNumber\"></span>\n        </a>\n        \n" +
                    "        <span data-bind=\"text: $data.ProtocolNumber, visible: $data.RenderProtocolLink() === false\"></span>\n" +
                    "    </script>\n\n    <div id=\"profiles-dialog\" class=\"hide-elements\">\n       ");

            
            #line default
            #line hidden

            
            #line 225 "..\..\ProfileArchive\Index.aspx"
   // The profile chooser dialog body comes from the ProfilesTable partial. The dialog script
   // expects #profiles-table, #profiles-table-form and #profiles-tags-list inside it.
   global::System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((global::System.Web.Mvc.HtmlHelper)(this.@Html)), "ProfilesTable");

            
            #line default
            #line hidden
            __output.Write("</div>\n\n    ");

            
            #line default
            #line hidden

            
            #line 227 "..\..\ProfileArchive\Index.aspx"
 // Passes the custom-validation path to RenderExtensions before the page script is written; that
 // script calls jQuery .valid() on the range inputs.
 global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.@Platform, "/calvanex/custom-validation");

            
            #line default
            #line hidden
            // submitForm posts when the all-results box is unchecked, or when both range inputs
            // pass validation. For example, with the box checked and RangeBegin invalid, nothing
            // is posted. Before posting it copies the table's current sort name and direction into
            // the hidden sort inputs, so the report follows the on-screen order.
            __output.Write("<script type=\"text/javascript\">\n" +
                    "        function submitForm(form) {\n" +
                    "            if (!$('#AllEntities').prop('checked') || ($('#RangeBegin').valid() && $('#RangeEnd').valid())) {\n" +
                    "                var table = $('#search-results').data('viewModel');\n" +
                    "                $(\"#sort-column\").val(table.sorting().name);\n" +
                    "                $(\"#sort-asc\").val(table.sorting().asc);\n" +
                    "                form.submit();\n" +
                    "            }\n" +
                    "        }\n\n" +
                    "        function Validate(selector) {\n" +
                    "            $(selector).valid();\n" +
                    "        }\n\n" +
                    "        $(function () {\n" +
                    "            $(\"#search-form\").collapsibleBlock({ headerText: \"");

            
            #line default
            #line hidden

            
            #line 239 "..\..\ProfileArchive\Index.aspx"
                                                      __output.Write(Calvanex.I18N.Calvanex.Monitoring.ResultsSearch);

            
            #line default
            #line hidden
            // Startup wiring. Buttons in the search form and report block become styled buttons,
            // the date inputs get pickers and masks, and several selects become comboboxes. The
            // protocol-company combobox looks up companies by posting the typed term as filter.
            __output.Write("\" });\n            $(\"#search-form button, #report-block button\").calvanex" +
                    "button();\n            $(\"#protocolDate, #period input\").datepicker({ changeMo" +
                    "nth: true, changeYear: true }).mask(\"99.99.99?99\");\n            $(\"#profile-type" +
                    "\").combobox();\n            $(\"#group-list\").combobox();\n            $(\"#prot" +
                    "ocol-commission\").combobox();\n            $(\"#protocol-company\").combobox({\n" +
                    "                source: function (request, response) {\n                    $.po" +
                    "st(\'");

            
            #line default
            #line hidden

            
            #line 247 "..\..\ProfileArchive\Index.aspx"
                           __output.Write(this.@Url.@Action("LookupCompany", "Employee"));

            
            #line default
            #line hidden
            // Date inputs get their caret moved to the start on focus. The tags multiselect is set
            // up with #**# as its separator and no creation on Enter.
            __output.Write("', { filter: request.term }, response);\n" +
                    "                }\n" +
                    "            });\n\n" +
                    "            setStartPositionForDateInputAfterFocus(\"#period input\");\n" +
                    "            setStartPositionForDateInputAfterFocus(\"#protocolDate\");\n\n" +
                    "            $('#profiles-tags-list-filter').multiselect({\n" +
                    "                createOnEnter: false,\n" +
                    "                separator: \"#**#\",\n" +
                    "                url: '");

            
            #line default
            #line hidden

            
            #line 255 "..\..\ProfileArchive\Index.aspx"
                 __output.Write(this.@Url.@Action("LookupProfileTags", "Monitoring"));

            
            #line default
            #line hidden
            // ReportViewModel holds the all-results flag, the collapse state, and the range
            // defaults 1 and 1000. toggleReportCollapse strips hide-elements document-wide before
            // flipping reportExpanded, so the visible binding can take effect. It returns false so
            // the href="#" link does not jump. The report model is created first because the
            // filter model's computed fields read from it.
            __output.Write("'\n" +
                    "            });\n\n" +
                    "            var searchResultsModel = $(\"#search-results\").data(\"viewModel\");\n\n" +
                    "            var markButton = function (domElement) {\n" +
                    "                $(\".set-period-button\").css(\"font-weight\", \"normal\");\n\n" +
                    "                if (domElement)\n" +
                    "                    $(domElement).css(\"font-weight\", \"bold\");\n" +
                    "            }\n\n" +
                    "            function ReportViewModel() {\n" +
                    "                var self = this;\n\n" +
                    "                self.allResults = ko.observable(false);\n" +
                    "                self.reportExpanded = ko.observable(false);\n" +
                    "                self.RangeBegin = ko.observable(1);\n" +
                    "                self.RangeEnd = ko.observable(1000);\n\n" +
                    "                self.toggleReportCollapse = function () {\n" +
                    "                    $('.hide-elements').removeClass('hide-elements');\n" +
                    "                    self.reportExpanded(!self.reportExpanded());\n" +
                    "                    return false;\n" +
                    "                };\n" +
                    "            }\n\n" +
                    "            var reportViewModel = new ReportViewModel();\n\n" +
                    "            function FilterViewModel() {\n" +
                    "                var self = this;\n\n" +
                    "                self.profileCount = ko.observable(0);\n" +
                    "                self.ProctoringStatusCaption = '");

            
            #line default
            #line hidden

            
            #line 283 "..\..\ProfileArchive\Index.aspx"
                                           // FilterViewModel starts here. profileCount starts at
                                           // 0, and the proctoring caption shows the All text
                                           // while its three options carry the values approved,
                                           // notApproved and noData.
                                           __output.Write(Calvanex.I18N.Calvanex.Report.All);

            
            #line default
            #line hidden
            __output.Write("\';\n                self.ProctoringStatusOptions = [\n                    { na" +
                    "me: \'");

            
            #line default
            #line hidden

            
            #line 285 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Archive.ApprovedByProctoring);

            
            #line default
            #line hidden
            __output.Write("\', value: \"approved\" },\n                    { name: \'");

            
            #line default
            #line hidden

            
            #line 286 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Archive.NotApprovedByProctoring);

            
            #line default
            #line hidden
            __output.Write("\', value: \"notApproved\" },\n                    { name: \'");

            
            #line default
            #line hidden

            
            #line 287 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Archive.NoData);

            
            #line default
            #line hidden
            __output.Write("\', value: \"noData\" }\n                ];\n                self.passedCourseFilterC" +
                    "aption = \'");

            
            #line default
            #line hidden

            
            #line 289 "..\..\ProfileArchive\Index.aspx"
                              __output.Write(Calvanex.I18N.Calvanex.Report.All);

            
            #line default
            #line hidden
            __output.Write("\';\n                self.passedCourseFilterOptions = [\n                    { " +
                    "name: \'");

            
            #line default
            #line hidden

            
            #line 291 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Monitoring.Satisfactorily);

            
            #line default
            #line hidden
            __output.Write("\', value: \"true\" },\n                    { name: \'");

            
            #line default
            #line hidden

            
            #line 292 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Monitoring.Unsatisfactory);

            
            #line default
            #line hidden
            // searchData holds every filter value sent to the results table. EmployeeFullName is
            // seeded from the model so the pre-filled field matches the initial table query.
            __output.Write("\', value: \"false\" }\n                ];\n\n                self.searchData = {\n" +
                    "                    EmployeeFullName: ko.observable(\'");

            
            #line default
            #line hidden

            
            #line 296 "..\..\ProfileArchive\Index.aspx"
                                                // The name is JavaScript-string-encoded because it
                                                // is written inside a single-quoted script literal,
                                                // where an unescaped quote or backslash in the name
                                                // would end the literal.
                                                __output.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(((global::Calvanex.Reporting.ProfilesProtocolModel)(this.@Model.@ProfilesProtocolModel)).@EmployeeFullName));

            
            #line default
            #line hidden
            // GroupIds and SnilsValue start as empty strings and the other fields start undefined.
            // __callback warns with the NoResultsFound text whenever a load returns zero rows.
            __output.Write("'),\n" +
                    "                    ProtocolNumber: ko.observable(),\n" +
                    "                    ProfileNames: ko.observableArray(),\n" +
                    "                    StudyFlowIds: ko.observable(),\n" +
                    "                    GroupIds: ko.observable(\"\"),\n" +
                    "                    ProfileTags: ko.observable(),\n" +
                    "                    ShowEmployeeWithoutGroup: ko.observable(),\n" +
                    "                    DateBegin: ko.observable(),\n" +
                    "                    DateEnd: ko.observable(),\n" +
                    "                    ProfileType: ko.observable(),\n" +
                    "                    SnilsValue: ko.observable(\"\"),\n" +
                    "                    __callback: function () {\n" +
                    "                        if (!searchResultsModel.rowsCount()) {\n" +
                    "                            $.Calvanex.showWarning(\"");

            
            #line default
            #line hidden

            
            #line 310 "..\..\ProfileArchive\Index.aspx"
                                           __output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);

            
            #line default
            #line hidden
            // AllEntities, RangeBegin and RangeEnd are computed from the report model, so each
            // search also carries the report settings. applyFilter joins selected group ids with
            // underscores and trims the trailing one, so ids 5 and 9 become "5_9". It reads tags
            // and study flows from their widgets, converts searchData to plain JS, moves
            // ProfileNames into Profiles joined by #*#, clears ProfileNames, and requests data.
            // clearFilter blanks every field, empties both group trees, resets the widgets and
            // reloads.
            __output.Write("\");\n" +
                    "                        }\n" +
                    "                    },\n" +
                    "                    AllEntities: ko.computed(function () {\n" +
                    "                        return reportViewModel.allResults();\n" +
                    "                    }),\n" +
                    "                    RangeBegin: ko.computed(function () {\n" +
                    "                        return reportViewModel.RangeBegin();\n" +
                    "                    }),\n" +
                    "                    RangeEnd: ko.computed(function () {\n" +
                    "                        return reportViewModel.RangeEnd();\n" +
                    "                    }),\n" +
                    "                    ShowAttemptsExceeded: ko.observable(),\n" +
                    "                    ProctoringStatus: ko.observable(),\n" +
                    "                    IsPassed: ko.observable(),\n" +
                    "                };\n\n" +
                    "                self.applyFilter = function () {\n" +
                    "                    var groupFilter = $(\"#scrolling-groups-filter-view\")[0];\n" +
                    "                    var groupSelected = groupFilter.selected;\n\n" +
                    "                    var groups = \"\";\n" +
                    "                    for (var i = 0; i < groupSelected.length; i++) {\n" +
                    "                        groups += groupSelected[i].id + \"_\";\n" +
                    "                    }\n\n" +
                    "                    if (groups.length > 0)\n" +
                    "                        groups = groups.substring(0, groups.length - 1);\n\n" +
                    "                    self.searchData.GroupIds(groups);\n\n" +
                    "                    self.searchData.ProfileTags($('#profiles-tags-list-filter').data('ui-multiselect').getInputValueAsText());\n" +
                    "                    self.searchData.StudyFlowIds($('#study-flow-filter').val());\n" +
                    "                    var data = ko.mapping.toJS(self.searchData);\n" +
                    "                    data.Profiles = data.ProfileNames.join('#*#');\n" +
                    "                    data.ProfileNames = null;\n" +
                    "                    searchResultsModel.requestData(data);\n" +
                    "                };\n\n" +
                    "                self.clearFilter = function () {\n" +
                    "                    self.searchData.EmployeeFullName(\"\");\n" +
                    "                    self.searchData.ProtocolNumber(\"\");\n" +
                    "                    self.searchData.StudyFlowIds(\"\");\n" +
                    "                    self.searchData.ProfileType(\"\");\n" +
                    "                    self.searchData.GroupIds(\"\");\n" +
                    "                    self.searchData.SnilsValue(\"\");\n" +
                    "                    self.profileCount(0);\n" +
                    "                    var groupFilter = $('#scrolling-groups-filter')[0];\n" +
                    "                    groupFilter.items = [];\n\n" +
                    "                    var groupFilterView = $('#scrolling-groups-filter-view')[0];\n" +
                    "                    groupFilterView.items = [];\n\n" +
                    "                    $(\"#scrolling-groups-filter-view-container\").hide();\n" +
                    "                    $('#study-flow-filter').data('ui-multiselect').clear();\n" +
                    "                    self.searchData.ProfileTags(\"\");\n" +
                    "                    $('#profiles-tags-list-filter').data('ui-multiselect').clear();\n" +
                    "                    $(\"#profile-type\").combobox(\"select\");\n" +
                    "                    $(\"#group-list\").combobox(\"select\");\n" +
                    "                    self.searchData.ShowEmployeeWithoutGroup(false);\n" +
                    "                    self.searchData.DateBegin(\"\");\n" +
                    "                    self.searchData.DateEnd(\"\");\n" +
                    "                    self.searchData.ShowAttemptsExceeded(false);\n" +
                    "                    self.searchData.ProctoringStatus(\"\");\n" +
                    "                    self.searchData.IsPassed(\"\");\n" +
                    "                    self.searchData.ProfileNames([]);\n" +
                    "                    searchResultsModel.requestData(ko.mapping.toJS(this.searchData));\n" +
                    "                };\n\n" +
                    "                self.setPeriod = function (dateBegin, dateEnd, elementToMark) {\n" +
                    "                    self.searchData.DateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n" +
                    "                    self.searchData.DateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n" +
                    "                    markButton(elementToMark);\n" +
                    "                };\n\n" +
                    "                self.setPeriodWeek = function (item, event) {\n" +
                    "                    var period = 6;\n" +
                    "                    var dateBegin = new Date();\n" +
                    "                    dateBegin.setDate(dateBegin.getDate() - period);\n" +
                    "                    self.setPeriod(dateBegin, new Date(), event.target);\n" +
                    "                };\n\n" +
                    "                self.setPeriodMonth = function (item, event) {\n" +
                    "                    var period = 1;\n" +
                    "                    var dateBegin = new Date();\n" +
                    "                    dateBegin.setMonth(dateBegin.getMonth() - period);\n" +
                    "                    dateBegin.setDate(dateBegin.getDate() + 1);\n" +
                    "                    self.setPeriod(dateBegin, new Date(), event.target);\n" +
                    "                };\n\n" +
                    "                self.setPeriodYear = function (item, event) {\n" +
                    "                    var period = 1;\n" +
                    "                    var dateBegin = new Date();\n" +
                    "                    dateBegin.setFullYear(dateBegin.getFullYear() - period);\n" +
                    "                    dateBegin.setDate(dateBegin.getDate() + 1);\n" +
                    "                    self.setPeriod(dateBegin, new Date(), event.target);\n" +
                    "                };\n\n" +
                    "                self.JoinedProfileNames = ko.computed(function () {\n" +
                    "                    return self.searchData.ProfileNames().join('#*#');\n" +
                    "                });\n" +
                    "            };\n\n" +
                    "            var filterViewModel = new FilterViewModel();\n\n" +
                    "            filterViewModel.searchData.DateBegin.subscribe(function () {\n" +
                    "                markButton(null);\n" +
                    "            });\n\n" +
                    "            filterViewModel.searchData.DateEnd.subscribe(function () {\n" +
                    "                markButton(null);\n" +
                    "            });\n\n" +
                    "            reportViewModel.RangeBegin.subscribe(function () {\n" +
                    "                Validate('#RangeBegin');\n" +
                    "                if (reportViewModel.RangeEnd().length > 0) {\n" +
                    "                    Validate('#RangeEnd');\n" +
                    "                }\n" +
                    "            });\n\n" +
                    "            reportViewModel.RangeEnd.subscribe(function () {\n" +
                    "                Validate('#RangeEnd');\n" +
                    "                if (reportViewModel.RangeBegin().length > 0) {\n" +
                    "                    Validate('#RangeBegin');\n" +
                    "                }\n" +
                    "            });\n\n" +
                    "            ko.applyBindings(filterViewModel, $(\"#search-form\")[0]);\n\n" +
                    "            reportViewModel.toggleReportLinkText = ko.computed(function () {\n" +
                    "                return this.reportExpanded() ? \"");

            
            #line default
            #line hidden

            
            #line 400 "..\..\ProfileArchive\Index.aspx"
                                             // Earlier in this script, the DateBegin and DateEnd
                                             // subscriptions clear all bold marks. Because
                                             // setPeriod writes both dates before calling
                                             // markButton, the clicked link ends up bold, while
                                             // hand-editing a date unbolds every link.
                                             // setPeriodWeek steps back six days, so today plus
                                             // six prior days make seven. The month and year
                                             // setters step back one unit and then forward one
                                             // day. For example, on the 15th the month range
                                             // starts on the 16th of the previous month.
                                             __output.Write(Calvanex.I18N.Calvanex.ProfileArchive.Hide);

            
            #line default
            #line hidden
            __output.Write("\" : \"");

            
            #line default
            #line hidden

            
            #line 400 "..\..\ProfileArchive\Index.aspx"
                                                                        __output.Write(Calvanex.I18N.Calvanex.ProfileArchive.Show);

            
            #line default
            #line hidden
            // The computed is given reportViewModel as its owner, so this.reportExpanded inside it
            // refers to the report model. It is attached after the filter binding but before the
            // report binding that later reads toggleReportLinkText.
            __output.Write("\";\n            }, reportViewModel);\n\n            ");

            
            #line default
            #line hidden

            
            #line 402 "..\..\ProfileArchive\Index.aspx"
             if (this.Model.AllowProctoring) {
                
            
            #line default
            #line hidden
            // Only emitted when the proctoring row was rendered, so the combobox call always has
            // its select element present.
            __output.Write("\n            $(\'.proctoringStatus-options\').combobox();\n            ");

            
            #line default
            #line hidden

            
            #line 404 "..\..\ProfileArchive\Index.aspx"
                }

            
            #line default
            #line hidden
            // The employee-name combobox has no dropdown button and starts looking up names after
            // two characters. It posts the typed text as filter to the URL written next.
            __output.Write("\n\n            $(\'#result-types\').combobox();\n\n            $(\'#employee-name" +
                    "\').combobox({\n                minLength: 2,\n                dropDown: false,\n" +
                    "                source: function (request, response) {\n                    $.po" +
                    "st(\'");

            
            #line default
            #line hidden

            
            #line 411 "..\..\ProfileArchive\Index.aspx"
                           __output.Write(this.@Url.@Action("LookupEmployeeName", "ProfileResult"));

            
            #line default
            #line hidden
            // The profile chooser is a fixed-size modal dialog that does not open automatically.
            // Its title comes from the ProfilesChoose text.
            __output.Write("', { filter: request.term }, response);\n" +
                    "                }\n" +
                    "            });\n\n" +
                    "            $('#profiles-dialog').olimpdialog({\n" +
                    "                autoOpen: false,\n" +
                    "                width: 610,\n" +
                    "                height: 650,\n" +
                    "                minHeight: 650,\n" +
                    "                title: '");

            
            #line default
            #line hidden

            
            #line 417 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Calvanex.Appointment.ProfilesChoose);

            
            #line default
            #line hidden
            __output.Write("',\n" +
                    "                resizable: false,\n" +
                    "                modal: true,\n" +
                    "                buttons: {\n" +
                    "                    '");

            
            #line default
            #line hidden

            
            #line 420 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);

            
            #line default
            #line hidden
            // Choose stores the count of ids the dialog table has selected and a copy of the ids
            // made with slice(0). Taking a copy means later selection changes in the dialog table
            // do not alter the filter until Choose is pressed again. For example, three ticked
            // profiles set profileCount to 3.
            __output.Write("': function () {\n" +
                    "                        var table = $('#profiles-table').data('viewModel');\n" +
                    "                        var selectedIds = table.selectedIds();\n\n" +
                    "                        selectedIds.length > 0 ? filterViewModel.profileCount(selectedIds.length) : filterViewModel.profileCount(0);\n\n" +
                    "                        filterViewModel.searchData.ProfileNames(selectedIds.slice(0));\n" +
                    "                        $(this).olimpdialog('close');\n" +
                    "                    },\n" +
                    "                    '");

            
            #line default
            #line hidden

            
            #line 426 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);

            
            #line default
            #line hidden
            // On open, the dialog reveals hidden blocks, clears the profile table's name and tag
            // search, and reloads the table with no criteria. It preselects a copy of the
            // currently chosen ids and re-centres the dialog after the table finishes loading. The
            // profiles button opens this dialog.
            __output.Write("': function () {\n" +
                    "                        $(this).olimpdialog('close');\n" +
                    "                    }\n" +
                    "                },\n" +
                    "                onOpen: function (event) {\n" +
                    "                    $('.hide-elements').removeClass('hide-elements');\n" +
                    "                    var profileTableModel = ko.dataFor($('#profiles-table-form')[0]);\n" +
                    "                    profileTableModel.searchData.ProfileName('');\n" +
                    "                    $('#profiles-tags-list').data('ui-multiselect').clear();\n\n" +
                    "                    var table = $('#profiles-table').data('viewModel');\n" +
                    "                    table.requestData({});\n" +
                    "                    table.selectedIds(filterViewModel.searchData.ProfileNames().slice(0));\n\n" +
                    "                    table.load(function () {\n" +
                    "                        var dialog = event.uiDialog[0];\n" +
                    "                        $(dialog).position({ my: \"center\", at: \"center\", collision: \"fit\", of: window });\n" +
                    "                    });\n\n" +
                    "                    $('#profiles-dialog').css('min-height', '0');\n" +
                    "                }\n" +
                    "            });\n\n" +
                    "            $('#profiles-dialog-btn').click(function () {\n" +
                    "                $('#profiles-dialog').olimpdialog('open');\n" +
                    "            });\n\n" +
                    "            $('#study-flow-filter').multiselect({\n" +
                    "                createOnEnter: false,\n" +
                    "                separator: \"#*#\",\n" +
                    "                url: '");

            
            #line default
            #line hidden

            
            #line 452 "..\..\ProfileArchive\Index.aspx"
                 __output.Write(this.@Url.@Action("LookupStudyFlowIds", "Monitoring"));

            
            #line default
            #line hidden
            // The report model is bound only when #report-block was rendered, that is, when
            // AllowGenerateReport is true. Binding a missing element would give applyBindings no
            // node. The group modal follows, with a minimum height of 310.
            __output.Write("'\n" +
                    "            });\n\n" +
                    "            if ($(\"#report-block\").length > 0)\n" +
                    "                ko.applyBindings(reportViewModel, $(\"#report-block\")[0]);\n\n" +
                    "            $('#scrolling-groups-filter-modal').olimpdialog({\n" +
                    "                autoOpen: false,\n" +
                    "                width: 610,\n" +
                    "                title: '");

            
            #line default
            #line hidden

            
            #line 459 "..\..\ProfileArchive\Index.aspx"
                   __output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);

            
            #line default
            #line hidden
            __output.Write("',\n" +
                    "                resizable: false,\n" +
                    "                modal: true,\n" +
                    "                minHeight: 310,\n" +
                    "                buttons: {\n" +
                    "                    '");

            
            #line default
            #line hidden

            
            #line 463 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);

            
            #line default
            #line hidden
            // Choose copies the editable tree's branches into the view-only tree and shows its
            // container, hiding it again when nothing was picked. It then rebuilds GroupIds from
            // the view tree's selection with the same underscore join that applyFilter uses, so
            // ids 3 and 8 become "3_8".
            __output.Write("': function () {\n" +
                    "                        $(\"#scrolling-groups-filter-view-container\").show();\n\n" +
                    "                        var groupFilter = $(\"#scrolling-groups-filter\")[0];\n" +
                    "                        var groupFilterView = $(\"#scrolling-groups-filter-view\")[0];\n" +
                    "                        groupFilterView.items = groupFilter.branches;\n\n" +
                    "                        if (groupFilterView.items.length === 0)\n" +
                    "                            $(\"#scrolling-groups-filter-view-container\").hide();\n\n" +
                    "                        var groups = \"\";\n\n" +
                    "                        for (var i = 0; i < groupFilterView.selected.length; i++)\n" +
                    "                            groups += groupFilterView.selected[i].id + \"_\";\n\n" +
                    "                        if (groups.length > 0)\n" +
                    "                            groups = groups.substring(0, groups.length - 1);\n\n" +
                    "                        filterViewModel.searchData.GroupIds(groups)\n\n" +
                    "                        $(this).olimpdialog('close');\n" +
                    "                    },\n" +
                    "                    '");

            
            #line default
            #line hidden

            
            #line 481 "..\..\ProfileArchive\Index.aspx"
                     __output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);

            
            #line default
            #line hidden
            // On open, a spinner is shown while the current user's group tree is fetched. Each
            // returned node whose id matches an entry in the view tree's current selection is
            // marked selected before the items are assigned. The spinner is then hidden and the
            // dialog re-centred. The group button removes hide-elements first because the modal's
            // content starts inside a hidden block.
            __output.Write("': function () {\n" +
                    "                        $(this).olimpdialog('close');\n" +
                    "                    }\n" +
                    "                },\n" +
                    "                onOpen: function (event) {\n" +
                    "                    var groupFilter = $(\"#scrolling-groups-filter\")[0];\n\n" +
                    "                    var spinerContainer = $('#scrolling-groups-filter-modal');\n" +
                    "                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n" +
                    "                    var dialog = event.uiDialog[0];\n" +
                    "                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', function (json) {\n" +
                    "                        var treeView = $(\"#scrolling-groups-filter-view\")[0];\n" +
                    "                        var selected = treeView.selected;\n\n" +
                    "                        if (selected && selected.length > 0) {\n" +
                    "                            for (var i = 0; i < json.length; i++) {\n" +
                    "                                for (var j = 0; j < selected.length; j++) {\n" +
                    "                                    if (selected[j].id === json[i].id) {\n" +
                    "                                        json[i].selected = true;\n" +
                    "                                        break;\n" +
                    "                                    }\n" +
                    "                                }\n" +
                    "                            }\n" +
                    "                        }\n\n" +
                    "                        groupFilter.items = json;\n" +
                    "                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n" +
                    "                        $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n" +
                    "                    });\n" +
                    "                }\n" +
                    "            });\n\n" +
                    "            $('#scrolling-groups-filter-btn').click(function () {\n" +
                    "                $('.hide-elements').removeClass('hide-elements');\n" +
                    "                $('#scrolling-groups-filter-modal').olimpdialog('open');\n" +
                    "            });\n" +
                    "        });\n" +
                    "    </script>\n");

            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Gives the content placeholder's control a render delegate, so at render time the
        /// control's output comes from __Render_Content.
        /// </summary>
        private void @__BuildControl_Content(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render_Content));
        }
        
        /// <summary>
        /// The order matters: the base setup runs first, then the string resource pointer is set,
        /// then the tree is built (which sets the master page and registers the templates), and
        /// then the shared dependencies are attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Monitoring.Views.ProfileArchive.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Monitoring.Views.ProfileArchive.IndexPage.@__fileDependencies);
            // Turns on ASP.NET request validation, so form, query string and cookie values are
            // checked for markup-like input when the page reads them.
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            // Returns a fixed constant that the page framework uses as this page type's hash.
            return 2144772680;
        }
    }
}
#pragma warning restore 1591
