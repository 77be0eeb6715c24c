/*
 * Renders the preparation-monitoring page inside the shared monitoring master page: a style block
 * for one content region and, for the main region, an optional protocol-report form, a collapsible
 * search form, a results table and the client script that drives them. The constructor records the
 * master and page paths once in static state. FrameworkInitialize then builds the control tree,
 * which attaches the style template and hands the main region to __BuildControl_Content, whose
 * render delegate __Render_Content writes all markup straight to the output writer at render time.
 * The model's CanGenerateReport, CanDeleteResults and DefaultPageSize values shape what is
 * written, while Knockout view models in the emitted script collect filter values and ask the
 * table's view model for data. Element ids written in the markup are what the script looks up, so
 * renaming one side means renaming the other.
 */
using System.Web.Mvc.Html;
using Calvanex.UI.LearningCenter.Helpers;

namespace Calvanex.Monitoring.Views.PreparationMonitoring {
    
    
    /// <summary>
    ///IndexPage 的类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Monitoring.ViewModels.PreparationMonitoringViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page type in the process. The
        /// constructor checks it so that later instances skip rebuilding the dependency list and
        /// reuse __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static slot handed to SetStringResourcePointer with offset 0 in FrameworkInitialize. The
        /// shown code never assigns it, so it keeps its default value.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the two virtual paths (master page and this page), built once by the
        /// first constructor call and added to each instance in FrameworkInitialize. An edit to
        /// either file is then seen as a change to this page.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Backing store for the AutoHandlers override. Because it is static, a value set through
        /// any one instance is the value every instance reads.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Besides setting its own virtual path, the constructor builds the shared dependency list
        /// the first time it runs. FrameworkInitialize reads that list later, so it relies on the
        /// constructor having run first.
        /// </summary>
        public IndexPage() {
            // Tells the page framework which view this instance is. Paths in the view resolve
            // relative to this value, such as the master page path set in __BuildControlTree.
            this.AppRelativeVirtualPath = "~/Views/PreparationMonitoring/Index.aspx";
            // Guard on the static flag. Once __initialized is true, constructing further pages
            // costs only the path assignment above.
            if ((global::Calvanex.Monitoring.Views.PreparationMonitoring.IndexPage.@__initialized == false)) {
                // The array has exactly two entries: the master page and the page itself. If the
                // page gains another master or include file, this size and the entries must change
                // together.
                string[] dependencyArray = new string[2];
                dependencyArray[0] = "/Views/Shared/Monitoring.master";
                dependencyArray[1] = "~/Views/PreparationMonitoring/Index.aspx";
                // GetWrappedFileDependencies turns the plain path array into the object form that
                // AddWrappedFileDependencies accepts in FrameworkInitialize. The two calls are
                // used as a pair, so the raw array is never passed on.
                global::Calvanex.Monitoring.Views.PreparationMonitoring.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencyArray);
                // The flag is set only after __fileDependencies is assigned. A later instance that
                // sees true therefore finds the list already in place.
                global::Calvanex.Monitoring.Views.PreparationMonitoring.IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The attribute matches the base member, which is itself marked obsolete. The override
        /// only redirects storage to the static field.
        /// </summary>
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            // Reads the static __autoHandlers, so the result is the same for every instance,
            // whichever one set it.
            get {
                return global::Calvanex.Monitoring.Views.PreparationMonitoring.IndexPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Monitoring.Views.PreparationMonitoring.IndexPage.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication of the current request's context. It is valid only while
        /// a request context exists.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context's profile to DefaultProfile. If the configured profile is of another
        /// type, the cast throws InvalidCastException when this property is read; if
        /// Context.Profile is null, the result is null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Builds the page's control tree. The master page must be named before the content
        /// templates are added, because each template key is matched to a placeholder of that
        /// master.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Monitoring.Views.PreparationMonitoring.IndexPage @__ctrl) {
            
            #line 1 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The master page path. The content keys used below must match placeholder ids that
            // this master defines, or the master page setup fails to find them.
            this.MasterPageFile = "/Views/Shared/Monitoring.master";

            #line default
            // Runs the culture hook before any template exists. The localized resource strings and
            // the CultureInfo.CurrentUICulture.Name passed as Locale to the pickers are then read
            // under the culture it sets.
            this.InitializeCulture();
            // Registers the CSS region. The CompiledTemplateBuilder calls __BuildControl__bctrl_15
            // only when the master instantiates that placeholder, not here.
            this.AddContentTemplate("Calvanex_Monitoring_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_15)));
            // The page is cast to IParserAccessor so that literal text found between the content
            // regions can be added as child objects in the same order as in the markup.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Whitespace that sits between the two content regions. Only whitespace appears
            // outside the regions, which a page with a master page allows.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"

"));
            // Registers the main region. Its builder does not add child controls; it installs
            // __Render_Content as the render delegate, so the whole body is written directly at
            // render time.
            this.AddContentTemplate("Calvanex_Monitoring_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        /// <summary>
        /// Fills the CSS region with one style rule that hides anything carrying the hide-elements
        /// class. The script later removes that class from every element at once, when a filter
        /// dialog opens or the protocol block is toggled.
        /// </summary>
        private void @__BuildControl__bctrl_15(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    <style>
        .hide-elements {
            display: none;
        }
    </style>
"));
        }
        
        /// <summary>
        /// Writes the entire main region in document order: the optional protocol form, the hidden
        /// picker containers, the search form, the results table and the script. Each Write call
        /// either emits a fixed fragment or a value computed on the server, such as a localized
        /// string, a URL or an HTML helper result. The Html.RenderAction and Html.VirtualScrolling
        /// calls return nothing here and emit their markup through the helpers themselves.
        /// </summary>
        private void @__Render_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            
            #line 22 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("\n    ");

            
            #line 23 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The return values of this call and the next are not written to __output, so any
            // markup or resource links they add come from the helper itself. The second argument
            // selects which set of extensions is asked for.
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/monitoring/css");

            #line default
            #line hidden
            
            #line 24 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/valritia-webcomponents");
            
            #line default
            #line hidden
            
            #line 25 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"

            #line default
            #line hidden
            
            #line 25 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
             // The report form is written only when the model allows report generation. The script
             // checks for #protocol-form before binding, so the page still works when this block
             // is skipped.
             if (Model.CanGenerateReport) { 
            
            #line default
            #line hidden
            
            #line 26 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Opens the form that posts to the report generator. Url.Action builds the address
            // from the route table, so renaming that controller or action changes what is written
            // here.
            @__output.Write("<form action=\"");

            
            #line 26 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Url.Action("Generate", "ReportGenerator"));

            
            #line default
            #line hidden
            
            #line 26 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // novalidate turns off the browser's built-in form checks, leaving the jQuery
            // Validation calls in submitForm to decide whether the form may be sent.
            @__output.Write("\" method=\"post\" novalidate=\"novalidate\">\n        <div id=\"protocol-form\">\n            <h1>");

            
            #line 28 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.BuildProtocol);

            
            #line default
            #line hidden
            
            #line 28 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The heading link gets its text from toggleProtocolLinkText and toggles
            // protocolExpanded on click. The table starts hidden twice over: by the hide-elements
            // class and by the visible binding, whose initial value is false.
            @__output.Write("(<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleProtocolLinkText, click: toggleProtocolCollapse\"></a>)</h1>\n            <div class=\"block\">\n                <table class=\"form-table hide-elements\" data-bind=\"visible: protocolExpanded\">\n                    <tr class=\"first\">\n                        <th>\n                            ");

            
            #line 32 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Label for the protocol template row, whose cell is filled by the child action
            // rendered below.
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolTemplate);

            
            #line default
            #line hidden
            
            #line 32 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("\n                        </th>\n                        <td>\n                            ");

            
            #line 34 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Runs the InPlace action of PreparationMonitoringProtocolManager as a child request.
            // Its output goes straight into this cell, between the surrounding Write calls.
            Html.RenderAction("InPlace", "PreparationMonitoringProtocolManager");

            
            #line default
            #line hidden
            
            #line 34 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</td>\n                    </tr>\n                    <tr>\n                        <th>");

            
            #line 37 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Label for the all-results row, which holds the checkbox and the range inputs.
            @__output.Write(Calvanex.I18N.Calvanex.Report.AllResults);

            
            #line default
            #line hidden
            
            #line 37 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</th>\n                        <td class=\"checkbox\">\n                            ");

            
            #line 39 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // MVC turns the data_bind property name into a data-bind attribute. CheckBoxFor also
            // emits a hidden AllEntities input set to false, so an unchecked box still posts a
            // value. The fixed id AllEntities is the element that submitForm reads.
            @__output.Write(Html.CheckBoxFor(m => m.AllEntities, new { id = "AllEntities", data_bind = "checked: AllResults", style = "margin-right: 10px; vertical-align: middle;" }));

            
            #line default
            #line hidden
            
            #line 39 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The range block is shown only while the AllResults observable is true, and that
            // observable follows the checkbox through the checked binding.
            @__output.Write("\n\n                            <div class=\"visible-inline-block\" data-bind=\"visible: AllResults\">\n                                <div class=\"calvanex-validation-error\">");

            
            #line 42 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Validation message slot for the range start. submitForm triggers it through .valid()
            // on #RangeBegin.
            @__output.Write(Html.ValidationMessageFor(m => m.RangeBegin));

            
            #line default
            #line hidden
            
            #line 42 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</div>\n                                <div class=\"calvanex-validation-error\">");

            
            #line 43 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Validation message slot for the range end, filled the same way as RangeBegin's when
            // #RangeEnd is checked.
            @__output.Write(Html.ValidationMessageFor(m => m.RangeEnd));

            
            #line default
            #line hidden
            
            #line 43 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</div>\n                                <label>");

            
            #line 44 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Report.RangeBeginName);

            
            #line default
            #line hidden
            
            #line 44 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(":</label>\n                                ");

            
            #line 45 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The Knockout value binding writes its observable into the box when bindings are
            // applied. The box therefore shows protocolViewModel.RangeBegin (initially 1) rather
            // than the value MVC rendered from the model.
            @__output.Write(Html.TextBoxFor(m => m.RangeBegin, new { id = "RangeBegin", data_bind = "value: RangeBegin", style = "border: 1px solid #ccc;" }));

            
            #line default
            #line hidden
            
            #line 45 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("\n                                    <label>");

            
            #line 46 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.RangeEndName);

            
            #line default
            #line hidden
            
            #line 46 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</label>\n                                    ");

            
            #line 47 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Same arrangement as RangeBegin. Here the observable starts at 1000, so a fresh page
            // shows the range 1 to 1000 until the user edits it.
            @__output.Write(Html.TextBoxFor(m => m.RangeEnd, new { id = "RangeEnd", data_bind = "value: RangeEnd", style = "border: 1px solid #ccc;" }));

            
            #line default
            #line hidden
            
            #line 47 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // A type=button element does not submit on its own. The click goes through submitForm,
            // which decides whether the form is posted.
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <button id=\"generate-protocol\" type=\"button\" onclick=\"submitForm(this.form);\">");

            
            #line 52 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Localized caption for the generate button.
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.MakeButton);

            
            #line default
            #line hidden
            
            #line 52 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</button>\n                        </td>\n                    </tr>\n                </table>\n            </div>\n        </div>\n\n        ");

            
            #line 58 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
             } 
            
            #line default
            #line hidden
            
            #line 59 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Hidden container for the appointment picker that the modal dialog uses. Checkboxes
            // is set, so items can be ticked, and its id is the one the dialog code reads items
            // and branches from.
            @__output.Write("<div class=\"hide-elements\">\n            ");

            
            #line 60 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Locale is the current UI culture name, for example en-US, which is read after
            // InitializeCulture has run. Height 500 fixes the scrolling area inside a dialog that
            // is 610 wide.
            Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions { Id = "scrolling-appointment-filter", ScrollingContainerId = "scrolling-appointment-filter-modal", Search = true, Buttons = true, Checkboxes = true, Height = 500, Locale = System.Globalization.CultureInfo.CurrentUICulture.Name });

            
            #line default
            #line hidden
            
            #line 60 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</div>\n\n        <div class=\"hide-elements\">\n            ");

            
            #line 63 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Group picker for the groups dialog. Unlike the appointment picker it sets no
            // Checkboxes option. It is hidden until the hide-elements class is removed.
            Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions { Id = "scrolling-groups-filter", ScrollingContainerId = "scrolling-groups-filter-modal", Search = true, Buttons = true, Height = 500, Locale = System.Globalization.CultureInfo.CurrentUICulture.Name });

            
            #line default
            #line hidden
            
            #line 63 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</div>\n\n        <h1>");

            
            #line 65 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Heading of the search section. The #search-form block below starts hidden and is
            // later wrapped by collapsibleBlock.
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.PreparationMonitoring);

            
            #line default
            #line hidden
            
            #line 65 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The search form sits inside the same form element as the protocol block when that
            // block is written. Its buttons are type=button, so they never post the form.
            @__output.Write(@"</h1>
        <div class=""block"">
            <div id=""search-form"" class=""hide-elements"">
                <table class=""form-table"">
                    <tr class=""first"">
                        <th>");

            
            #line 69 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Localized label for the employee full-name filter.
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.FullName);

            
            #line default
            #line hidden
            
            #line 69 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The name input is bound to searchData.EmployeeFullName. The script turns it into a
            // combobox that asks the server for names after at least 2 typed characters.
            @__output.Write("</th>\n                        <td>\n                            <input id=\"employee-name\" name=\"EmployeeFullName\" type=\"text\" data-bind=\"value: searchData.EmployeeFullName\" />\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            
            #line 73 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Company);

            
            #line default
            #line hidden
            
            #line 73 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The company input is bound to searchData.CompanyName and gets a server-backed
            // combobox with default options.
            @__output.Write("</th>\n                        <td>\n                            <input id=\"company-list\" name=\"CompanyName\" type=\"text\" data-bind=\"value: searchData.CompanyName\" />\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            
            #line 77 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Placement);

            
            #line default
            #line hidden
            
            #line 77 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The placement input is bound to searchData.PlacementName and gets a combobox backed
            // by LookupPlacementName.
            @__output.Write("</th>\n                        <td>\n                            <input id=\"placement-list\" name=\"PlacementName\" type=\"text\" data-bind=\"value: searchData.PlacementName\" />\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            
            #line 81 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Employee.StudyFlow);

            
            #line default
            #line hidden
            
            #line 81 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The study-flow input becomes a multiselect. applyFilter reads its raw value with
            // jQuery instead of relying on the binding, so the value is current even if the widget
            // does not raise change events.
            @__output.Write("</th>\n                        <td>\n                            <input id=\"study-flow-filter\" name=\"StudyFlowIds\" type=\"text\" data-bind=\"value: searchData.StudyFlowIds\" />\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            
            #line 85 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Snils);

            
            #line default
            #line hidden
            
            #line 85 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The Snils input is bound to searchData.SnilsValue, whose observable starts as an
            // empty string rather than undefined.
            @__output.Write(@"</th>
                        <td>
                            <input id=""snils-value"" style=""width: 100%"" name=""SnilsValue"" type=""text"" data-bind=""value: searchData.SnilsValue"" />
                        </td>
                    </tr>
                    <tr>
                        <th>");

            
            #line 90 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Appointment);

            
            #line default
            #line hidden
            
            #line 90 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Hidden field bound to searchData.AppointmentIds, which applyFilter fills with the
            // ids joined by the # character.
            @__output.Write("</th>\n                        <td>\n                            <input type=\"hidden\" name=\"AppointmentIds\" data-bind=\"value: searchData.AppointmentIds\"/>\n                            ");

            
            #line 92 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Read-only appointment view with a button link. The click handler bound to
            // scrolling-appointment-filter-btn opens the modal, and the Choose button copies the
            // modal's branches into this view.
            Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions { Id = "scrolling-appointment-filter-view", ScrollingContainerId = "scrolling-appointment-filter-view-container", ButtonLinkId = "scrolling-appointment-filter-btn", ButtonLinkTitle = Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog, Width = 800, ViewOnly = true, Locale = System.Globalization.CultureInfo.CurrentUICulture.Name });

            
            #line default
            #line hidden
            
            #line 92 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</td>\n                    </tr>\n                    <tr>\n                        <th>");

            
            #line 95 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Group);

            
            #line default
            #line hidden
            
            #line 95 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Hidden field for group ids, filled by applyFilter with the ids joined by the
            // underscore character.
            @__output.Write("</th>\n                        <td>\n                            <input type=\"hidden\" name=\"GroupIds\" data-bind=\"value: searchData.GroupIds\"/>\n                            ");

            
            #line 97 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Read-only group view paired with the groups modal in the same way as the appointment
            // view. Its selected list is what applyFilter reads.
            Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions { Id = "scrolling-groups-filter-view", ScrollingContainerId = "scrolling-groups-filter-view-container", ButtonLinkId = "scrolling-groups-filter-btn", ButtonLinkTitle = Calvanex.I18N.Domain.Group.TitleTreeDialog, Width = 800, ViewOnly = true, Locale = System.Globalization.CultureInfo.CurrentUICulture.Name });

            
            #line default
            #line hidden
            
            #line 97 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</td>\n                    </tr>\n                    <tr>\n                        <th>");

            
            #line 100 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Number);

            
            #line default
            #line hidden
            
            #line 100 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The number input gets a combobox that looks values up after 2 characters and has no
            // drop-down button.
            @__output.Write("</th>\n                        <td>\n                            <input id=\"number-list\" name=\"Number\" type=\"text\" data-bind=\"value: searchData.Number\" />\n                        </td>\n                    </tr>\n                    <tr id=\"period\">\n                        <th class=\"period-head\">");

            
            #line 104 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The period row id is used by the script to select both date inputs for the
            // datepicker and the mask.
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Period);

            
            #line default
            #line hidden
            
            #line 104 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Each quick-period link calls its setPeriod variant. The clicked link is then shown
            // in bold until either date changes by another route.
            @__output.Write("</th>\n                        <td class=\"date-span\">\n                            <div class=\"set-period-menu\">\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodWeek\">");

            
            #line 106 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Week);

            
            #line default
            #line hidden
            
            #line 106 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</a>\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodMonth\">");

            
            #line 107 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Month);

            
            #line default
            #line hidden
            
            #line 107 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</a>\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodYear\">");

            
            #line 108 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Year);

            
            #line default
            #line hidden
            
            #line 108 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</a>\n                            </div>\n                            <div>\n                                <span>");

            
            #line 110 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.PeriodBegin);

            
            #line default
            #line hidden
            
            #line 110 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The start date input is bound to searchData.DateBegin. setPeriod writes dd.mm.yyyy
            // strings into it.
            @__output.Write("</span>\n                                <input type=\"text\" name=\"DateBegin\" data-bind=\"value: searchData.DateBegin\" />\n                                <span>");

            
            #line 112 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.PeriodEnd);

            
            #line default
            #line hidden
            
            #line 112 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // applyFilter and clearFilter are bound here, inside #search-form, which is the
            // element filterViewModel is bound to.
            @__output.Write("</span>\n                                <input type=\"text\" name=\"DateEnd\" data-bind=\"value: searchData.DateEnd\" />\n                            </div>\n                        </td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <button type=\"button\" data-bind=\"click: applyFilter\">");

            
            #line 118 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Search);

            
            #line default
            #line hidden
            
            #line 118 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("</button>\n                            <button type=\"button\" data-bind=\"click: clearFilter\">");

            
            #line 119 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Clear);

            
            #line default
            #line hidden
            
            #line 119 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(@"</button>
                        </td>
                    </tr>
                </table>
            </div>

            ");

            
            #line 124 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The results table loads rows from GetPreparationMonitoringResultsEvents on the
            // current controller, with sorting off, checkboxes and row highlighting on, and the
            // page size taken from the model. It has eight columns, each pairing a field key with
            // a localized header, and no per-row actions. Its only table action, mass delete, is
            // disabled when the model says results may not be deleted. The id
            // preparation-monitoring-results is how the script finds the table's view model.
            Calvanex.UI.Helpers.TableHelpers.Table(Html, new Calvanex.UI.Helpers.TableOptions { SelectUrl = Url.Action("GetPreparationMonitoringResultsEvents"), Sorting = false, Checkboxes = true, RowsHighlighting = true, CheckboxesName = "PreparationMonitoring", PagingDefaultSize = Model.DefaultPageSize, Columns = new[] {
                    new Calvanex.UI.Helpers.ColumnOptions("FullName", Calvanex.I18N.Calvanex.Monitoring.FullName),
                    new Calvanex.UI.Helpers.ColumnOptions("GroupName", Calvanex.I18N.Calvanex.Monitoring.Group),
                    new Calvanex.UI.Helpers.ColumnOptions("CompanyName", Calvanex.I18N.Calvanex.Monitoring.Company),
                    new Calvanex.UI.Helpers.ColumnOptions("PlacementName", Calvanex.I18N.Calvanex.Monitoring.Placement),
                    new Calvanex.UI.Helpers.ColumnOptions("Appointments", Calvanex.I18N.Calvanex.Monitoring.Appointments),
                    new Calvanex.UI.Helpers.ColumnOptions("Number", Calvanex.I18N.Calvanex.Monitoring.Number),
                    new Calvanex.UI.Helpers.ColumnOptions("StartPreparationDate", Calvanex.I18N.Calvanex.Monitoring.StartPreparation),
                    new Calvanex.UI.Helpers.ColumnOptions("EndPreparationDate", Calvanex.I18N.Calvanex.Monitoring.EndPreparation)
                }, Actions = new Calvanex.UI.Helpers.RowAction[0], TableActions = new Calvanex.UI.Helpers.TableAction[] {
                    new Calvanex.UI.Helpers.MassDeleteAction(Url.Action("MassDelete", "PreparationMonitoring"), Calvanex.I18N.Calvanex.Monitoring.ConfirmMassDelete, Calvanex.I18N.Calvanex.Monitoring.Delete) { Disabled = !Model.CanDeleteResults }
                }, }, new { id="preparation-monitoring-results" });
            
            #line default
            #line hidden
            
            #line 124 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // submitForm posts straight away when the all-results box is unchecked. When it is
            // checked, the range inputs must pass jQuery Validation first.
            // extendEditAppointmentRequest returns groupIds as an empty string, or as the selected
            // array when at least one group is selected.
            @__output.Write("</div>\n    </form>\n\n    <script type=\"text/javascript\">\n        function submitForm(form) {\n            if (!$(\'#AllEntities\').prop(\'checked\') || ($(\'#RangeBegin\').valid() && $(\'#RangeEnd\').valid()))\n                form.submit();\n        }\n\n        function extendEditAppointmentRequest() {\n            var data = { groupIds: \'\' };\n\n            var groupsTreeDisplayElement = $(\'#group-tree-display-edit\');\n            var selectedGroups = groupsTreeDisplayElement.data(\'viewModel\').selected();\n            if (selectedGroups.length > 0)\n                data.groupIds = selectedGroups;\n\n            return data;\n        }\n\n        $(function () {\n            $(\"#search-form\").collapsibleBlock({ headerText: \"");

            
            #line 143 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Localized header text for the collapsible search block, placed inside a JavaScript
            // string literal.
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.ResultsSearch);

            
            #line default
            #line hidden
            
            #line 143 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Startup code: it styles the buttons, adds a datepicker and an input mask to both
            // period inputs, and takes the table's view model from the element's data. The mask
            // 99.99.99?99 accepts a two- or four-digit year. filterViewModel holds one observable
            // per search field, plus a __callback that shows a warning when the table reports zero
            // rows.
            @__output.Write("\" });\n            $(\"#search-form button, #protocol-form button\").olimpbutton();\n            $(\"#period input\").datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n            $(\"#group-list\").combobox();\n\n            setStartPositionForDateInputAfterFocus(\"#period input\");\n\n            var preparationMonitoringResultsModel = $(\'#preparation-monitoring-results\').data(\'viewModel\');\n\n            var markButton = function (domElement) {\n                $(\".set-period-button\").css(\"font-weight\", \"normal\");\n\n                if (domElement)\n                    $(domElement).css(\"font-weight\", \"bold\");\n            }\n\n            var filterViewModel = {\n                searchData: {\n                    EmployeeFullName: ko.observable(),\n                    GroupIds: ko.observable(\'\'),\n                    CompanyName: ko.observable(),\n                    PlacementName: ko.observable(),\n                    StudyFlowIds: ko.observable(),\n                    AppointmentIds: ko.observable(),\n                    Number: ko.observable(),\n                    DateBegin: ko.observable(),\n                    DateEnd: ko.observable(),\n                    SnilsValue: ko.observable(\'\'),\n                    __callback: function () {\n                        if (!preparationMonitoringResultsModel.rowsCount()) {\n                            $.Calvanex.showWarning(\'");

            
            #line 172 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Localized no-results warning, placed inside the single-quoted JavaScript string of
            // __callback.
            @__output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);

            
            #line default
            #line hidden
            
            #line 172 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // applyFilter joins the selected group ids with underscores, so groups 3 and 5 give
            // 3_5. It strips the leading a# from each selected appointment id and joins the rest
            // with #, so a#12 and a#7 give 12#7. It then copies the study-flow value and sends a
            // plain copy of searchData to the table. In setPeriod, writing DateBegin and DateEnd
            // fires the subscriptions, which clear every bold mark, and only then does markButton
            // bold the clicked link. The week period starts 6 days back, so today makes 7 days.
            // The month period goes back one month and forward one day, so from the 15th it starts
            // on the 16th of the previous month. The year period works the same way with one year.
            @__output.Write(@"');
                        }
                    }
                },

                applyFilter: function () {
                    var groupFilter = $(""#scrolling-groups-filter-view"")[0];
                    var groupSelected = groupFilter.selected;

                    var groups = """";
                    for (var i = 0; i < groupSelected.length; i++) {
                        groups += groupSelected[i].id + ""_"";
                    }

                    if (groups.length > 0)
                        groups = groups.substring(0, groups.length - 1);

                    this.searchData.GroupIds(groups);

                    var appointments = $(""#scrolling-appointment-filter-view"")[0];
                    var selected = appointments.selected;
                    var appointmentIds = """";
                    if (selected && selected.length > 0) {
                        for (var i = 0; i < selected.length; i++) {
                            var item = selected[i];
                            appointmentIds += item.id.substring(""a#"".length, item.id.length) + ""#"";
                        }

                        appointmentIds = appointmentIds.substring(0, appointmentIds.length - 1);
                    }
                    this.searchData.AppointmentIds(appointmentIds);
                    this.searchData.StudyFlowIds($('#study-flow-filter').val());
                    var data = ko.mapping.toJS(this.searchData);
                    preparationMonitoringResultsModel.requestData(data);
                },
                clearFilter: function () {
                    this.searchData.EmployeeFullName('');
                    this.searchData.CompanyName('');
                    this.searchData.PlacementName('');
                    this.searchData.StudyFlowIds('');
                    this.searchData.AppointmentIds('');
                    this.searchData.Number('');
                    this.searchData.DateBegin('');
                    this.searchData.DateEnd('');
                    this.searchData.GroupIds('');
                    this.searchData.SnilsValue('');
                    $('#group-list').combobox('select');

                    var groupFilter = $('#scrolling-groups-filter')[0];
                    groupFilter.items = [];

                    var groupFilterView = $('#scrolling-groups-filter-view')[0];
                    groupFilterView.items = [];

                    var appointmentFilter = $('#scrolling-appointment-filter')[0];
                    appointmentFilter.items = [];

                    var appointmentFilterView = $('#scrolling-appointment-filter-view')[0];
                    appointmentFilterView.items = [];

                    $(""#scrolling-appointment-filter-view-container"").hide();
                    $(""#scrolling-groups-filter-view-container"").hide();
                    $('#study-flow-filter').data('ui-multiselect').clear();
                    preparationMonitoringResultsModel.requestData({ __callback: this.searchData.__callback });
                },
                setPeriod: function (dateBegin, dateEnd, elementToMark) {
                    this.searchData.DateBegin(dateBegin.toFormattedString(""dd.mm.yyyy""));
                    this.searchData.DateEnd(dateEnd.toFormattedString(""dd.mm.yyyy""));
                    markButton(elementToMark);
                },
                setPeriodWeek: function (item, event) {
                    var period = 6;
                    var dateBegin = new Date();
                    dateBegin.setDate(dateBegin.getDate() - period);
                    this.setPeriod(dateBegin, new Date(), event.target);
                },
                setPeriodMonth: function (item, event) {
                    var period = 1;
                    var dateBegin = new Date();
                    dateBegin.setMonth(dateBegin.getMonth() - period);
                    dateBegin.setDate(dateBegin.getDate() + 1);
                    this.setPeriod(dateBegin, new Date(), event.target);
                },
                setPeriodYear: function (item, event) {
                    var period = 1;
                    var dateBegin = new Date();
                    dateBegin.setFullYear(dateBegin.getFullYear() - period);
                    dateBegin.setDate(dateBegin.getDate() + 1);
                    this.setPeriod(dateBegin, new Date(), event.target);
                }
            };

            filterViewModel.searchData.DateBegin.subscribe(function () {
                markButton(null);
            });

            filterViewModel.searchData.DateEnd.subscribe(function () {
                markButton(null);
            });

            ko.applyBindings(filterViewModel, $('#search-form')[0]);

            $('#employee-name').combobox({
                minLength: 2,
                dropDown: false,
                source: function (request, response) {
                    $.post('");
            
            #line 270 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Address of the employee-name lookup. The combobox posts the typed text as filter and
            // passes the reply straight to the widget's response callback.
            @__output.Write(Url.Action("LookupEmployeeName"));

            
            #line default
            #line hidden
            
            #line 270 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#company-list').combobox({\n                source: function (request, response) {\n                    $.post('");

            
            #line 275 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Address of the company-name lookup. This combobox sets no minLength, so the widget's
            // own default applies.
            @__output.Write(Url.Action("LookupCompanyName"));

            
            #line default
            #line hidden
            
            #line 275 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#placement-list').combobox({\n                source: function (request, response) {\n                    $.post('");

            
            #line 280 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Address of the placement-name lookup, used with the same post pattern as the other
            // comboboxes.
            @__output.Write(Url.Action("LookupPlacementName"));

            
            #line default
            #line hidden
            
            #line 280 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#number-list').combobox({\n                minLength: 2,\n                dropDown: false,\n                source: function (request, response) {\n                    $.post('");

            
            #line 286 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Address of the number lookup. Its combobox, like the employee one, starts searching
            // at 2 characters and hides the drop-down button.
            @__output.Write(Url.Action("LookupNumber"));

            
            #line default
            #line hidden
            
            #line 286 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The multiselect uses #*# as the separator between chosen study flows, so that string
            // ends up inside the StudyFlowIds value that applyFilter sends. createOnEnter set to
            // false stops Enter from creating an entry that is not in the lookup.
            @__output.Write("\', { filter: request.term }, response);\n                }\n            });\n\n            $(\'#study-flow-filter\').multiselect({\n                createOnEnter: false,\n                separator: \"#*#\",\n                url: \'");

            
            #line 292 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The study-flow lookup points at the Monitoring controller, not the current one, so
            // it does not follow this page's controller if that is renamed.
            @__output.Write(Url.Action("LookupStudyFlowIds", "Monitoring"));

            
            #line default
            #line hidden
            
            #line 292 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Configures the appointment dialog. It does not open on load; the button handler
            // removes hide-elements first so that the picker inside becomes visible.
            @__output.Write("\'\n            });\n\n            // appointments\n            $(\'#scrolling-appointment-filter-modal\').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: \'");

            
            #line 297 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog);

            
            #line default
            #line hidden
            
            #line 297 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("\',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    \'");

            
            #line 301 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);

            
            #line default
            #line hidden
            
            #line 301 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Choose shows the view container, copies the picker's branches into the read-only
            // view and hides the container again when nothing was picked. It then collapses the
            // picker, clears its search and closes the dialog.
            @__output.Write("\': function () {\n                        $(\"#scrolling-appointment-filter-view-container\").show();\n\n                        var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                        var appointmentFilterView = $(\"#scrolling-appointment-filter-view\")[0];\n\n                        appointmentFilterView.items = appointmentFilter.branches;\n\n                        if (appointmentFilterView.items.length === 0)\n                            $(\"#scrolling-appointment-filter-view-container\").hide();\n\n                        appointmentFilter.expand = false;\n                        appointmentFilter.clearSearch = true;\n                        $(this).olimpdialog('close');\n                    },\n                    \'");

            
            #line 312 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);

            
            #line default
            #line hidden
            
            #line 312 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Cancel collapses the picker, clears its search and closes the dialog without
            // touching the view. onOpen shows a spinner, fetches the tree, marks each item whose
            // id is already selected in the view (the inner loop stops at the first match), loads
            // the items, hides the spinner and re-centres the dialog. onClose resets the picker as
            // Cancel does.
            @__output.Write(@"': function () {
                        var appointmentFilter = $(""#scrolling-appointment-filter"")[0];
                        appointmentFilter.expand = false;
                        appointmentFilter.clearSearch = true;
                        $(this).olimpdialog('close');
                    }
                },
                onOpen: function (event) {
                    var appointmentFilter = $(""#scrolling-appointment-filter"")[0];
                    var dialog = event.uiDialog[0];
                    var spinerContainer = $('#scrolling-appointment-filter-modal');
                    $.Calvanex.showAbsoluteSpinner(spinerContainer);
                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUserWithAppointments', function (json) {
                        var treeView = $(""#scrolling-appointment-filter-view"")[0];
                        var selected = treeView.selected;

                        if (selected && selected.length > 0) {
                            for (var i = 0; i < json.length; i++) {
                                for (var j = 0; j < selected.length; j++) {
                                    if (selected[j].id === json[i].id) {
                                        json[i].selected = true;
                                        break;
                                    }
                                }
                            }
                        }

                        appointmentFilter.items = json;
                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);
                        $(dialog).position({ my: ""center center"", at: ""center center"", of: window });
                    });
                },
                onClose: function () {
                    var appointmentFilter = $(""#scrolling-appointment-filter"")[0];
                    appointmentFilter.expand = false;
                    appointmentFilter.clearSearch = true;
                }
            });

            $('#scrolling-appointment-filter-btn').click(function () {
                $('.hide-elements').removeClass('hide-elements');
                $('#scrolling-appointment-filter-modal').olimpdialog('open');
            });

            // groups
            $('#scrolling-groups-filter-modal').olimpdialog({
                autoOpen: false,
                width: 610,
                title: '");

            
            #line 355 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Localized title for the groups dialog, which is configured like the appointment
            // dialog with the same width, modal and size options.
            @__output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);

            
            #line default
            #line hidden
            
            #line 355 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("\',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    \'");

            
            #line 359 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);

            
            #line default
            #line hidden
            
            #line 359 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Choose copies the group picker's branches into the read-only view and hides the view
            // container when the list is empty. Unlike the appointment dialog, it does not reset
            // the picker's expand or search state.
            @__output.Write("\': function () {\n                        $(\"#scrolling-groups-filter-view-container\").show();\n\n                        var groupFilter = $(\"#scrolling-groups-filter\")[0];\n                        var groupFilterView = $(\"#scrolling-groups-filter-view\")[0];\n                        groupFilterView.items = groupFilter.branches;\n\n                        if (groupFilterView.items.length === 0)\n                            $(\"#scrolling-groups-filter-view-container\").hide();\n\n                        $(this).olimpdialog('close');\n                    },\n                    \'");

            
            #line 370 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);

            
            #line default
            #line hidden
            
            #line 370 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // The groups dialog has no onClose reset. Its onOpen fetches from a different address
            // and re-marks items whose ids are already selected in the group view before loading
            // them. Its open button also strips hide-elements from the whole page before opening.
            @__output.Write(@"': function () {
                        $(this).olimpdialog('close');
                    }
                },
                onOpen: function (event) {
                    var groupFilter = $(""#scrolling-groups-filter"")[0];

                    var spinerContainer = $('#scrolling-groups-filter-modal');
                    $.Calvanex.showAbsoluteSpinner(spinerContainer);

                    var dialog = event.uiDialog[0];
                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', function (json) {
                        var treeView = $(""#scrolling-groups-filter-view"")[0];
                        var selected = treeView.selected;

                        if (selected && selected.length > 0) {
                            for (var i = 0; i < json.length; i++) {
                                for (var j = 0; j < selected.length; j++) {
                                    if (selected[j].id === json[i].id) {
                                        json[i].selected = true;
                                        break;
                                    }
                                }
                            }
                        }

                        groupFilter.items = json;
                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);
                        $(dialog).position({ my: ""center center"", at: ""center center"", of: window });
                    });
                }
            });

            $('#scrolling-groups-filter-btn').click(function () {
                $('.hide-elements').removeClass('hide-elements');
                $('#scrolling-groups-filter-modal').olimpdialog('open');
            });

            var protocolViewModel = {
                protocolExpanded: ko.observable(false),
                toggleProtocolCollapse: function () {
                    $('.hide-elements').removeClass('hide-elements');
                    this.protocolExpanded(!this.protocolExpanded());
                    return false;
                },
                AllResults: ko.observable(false),
                RangeBegin: ko.observable(1),
                RangeEnd: ko.observable(1000)
            };

            protocolViewModel.toggleProtocolLinkText = ko.computed(function () {
                return this.protocolExpanded() ? '");

            
            #line 422 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Localized text shown on the toggle link while the protocol block is expanded.
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Hide);

            
            #line default
            #line hidden
            
            #line 422 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            @__output.Write("' : '");

            
            #line 422 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // Localized text shown on the toggle link while the protocol block is collapsed.
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Show);

            
            #line default
            #line hidden
            
            #line 422 "/Dev2/Src/Services/Calvanex.Monitoring/Views/PreparationMonitoring/Index.aspx"
            // toggleProtocolLinkText is computed with protocolViewModel as this, so it
            // re-evaluates whenever protocolExpanded changes. The bindings are applied to
            // #protocol-form only when that element exists, because it is written only when
            // reports may be generated.
            @__output.Write(@"';
            }, protocolViewModel);

            if ($('#protocol-form').length > 0)
                ko.applyBindings(protocolViewModel, $('#protocol-form')[0]);
        });
    </script>
");
        }
        
        /// <summary>
        /// Instead of adding child controls, the content control gets a render delegate.
        /// __Render_Content therefore runs at render time, when the model, Url and Html are
        /// available.
        /// </summary>
        private void @__BuildControl_Content(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content));
        }
        
        /// <summary>
        /// The base initialization must run first, then the control tree is built, and the shared
        /// file dependencies are attached after that. Input validation is requested last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the page at the static string resource slot with offset 0.
            base.SetStringResourcePointer(((object)(@__stringResource)), 0);
            this.@__BuildControlTree(this);
            // Attaches the dependency list that the constructor built once, so every instance
            // reports the same master and page files.
            this.AddWrappedFileDependencies(global::Calvanex.Monitoring.Views.PreparationMonitoring.IndexPage.@__fileDependencies);
            // Turns on ASP.NET request validation for this request. Values that look like markup
            // in form fields, the query string or cookies then raise an exception when they are
            // first read, not at this call.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number for this page type. The page framework compares it to identify
        /// the type, so a different value makes data saved under the old one stop matching.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1158986576;
        }
    }
}
