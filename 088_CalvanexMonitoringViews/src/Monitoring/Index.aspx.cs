/*
 * Renders the monitoring schedule page for a MonitoringIndexViewModel by filling three named
 * content areas of a master page: extension scripts, inline styles and the main body. The
 * constructor sets the page's virtual path, and FrameworkInitialize then builds the control tree,
 * where each content area gets a builder delegate that runs later at render time. RenderContent
 * writes server-side markup in a fixed order: partial dialogs, an optional report form, a search
 * filter, a grouped results table with action buttons, and a large client script. That script
 * wires Knockout view models, tree-picker dialogs and a notify confirmation to the markup. Model
 * flags (AllowGenerateReport, AllowProfileTags, AllowStudyFlow and others) decide which HTML and
 * script fragments are emitted, so element ids and flag checks must stay matched between the
 * markup and the script.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Core.Mvc;
using Calvanex.Monitoring.ViewModels;
using Calvanex.UI.Helpers;
using Calvanex.UI.LearningCenter.Helpers;
using Calvanex.Reporting;

namespace Calvanex.Monitoring.Views.Monitoring
{
    /// <summary>
    /// Strongly typed view page over MonitoringIndexViewModel. Implementing the
    /// IRequiresSessionState marker interface makes ASP.NET give the request read-write session
    /// access while this page runs.
    /// </summary>
    public class IndexPage : CalvanexViewPage<MonitoringIndexViewModel>, IRequiresSessionState
    {
        /// <summary>
        /// The app-relative virtual path is the location the page reports for itself, and relative
        /// paths resolved by the page are resolved against it.
        /// </summary>
        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/Monitoring/Index.aspx";
        }

        /// <summary>
        /// Exposes the HttpApplication instance that is handling the current request, read straight
        /// from the HttpContext.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Casts the context profile to DefaultProfile, so an InvalidCastException is thrown if a
        /// different profile type is configured.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// The base initialization runs first, then the control tree is built, then request
        /// validation is switched on. ValidateInput is lazy: later reads of Form, QueryString or
        /// Cookies that contain markup-like input throw HttpRequestValidationException at the
        /// moment they are read.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
            Request.ValidateInput();
        }

        /// <summary>
        /// Runs inside FrameworkInitialize, before PreInit, which is late enough to assign
        /// MasterPageFile without an exception being raised. Each AddContentTemplate name must
        /// match a ContentPlaceHolder id in the master page, or the content has nowhere to go.
        /// </summary>
        private void BuildControlTree()
        {
            // Master page is given as a root-relative path, so it does not depend on
            // AppRelativeVirtualPath for resolution.
            MasterPageFile = "/Views/Shared/Monitoring.master";
            // Culture is set up here, before any content renders, so the localized resource
            // strings and CultureInfo.CurrentUICulture used in RenderContent see the request's
            // culture.
            InitializeCulture();
            // Script area: the builder only installs a render delegate, and the real output
            // happens when the master page renders this placeholder.
            AddContentTemplate("Calvanex_Monitoring_Js", new CompiledTemplateBuilder(BuildScriptsContent));
            // Literal whitespace between content blocks is added to the page itself and has no
            // visible effect inside a master-page layout.
            AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Monitoring_Css", new CompiledTemplateBuilder(BuildStylesContent));
            AddParsedSubObject(new LiteralControl("\n\n"));
            // Main body area, rendered by RenderContent through the delegate set in BuildContent.
            AddContentTemplate("Calvanex_Monitoring_Content", new CompiledTemplateBuilder(BuildContent));
        }

        /// <summary>
        /// Installs a render delegate instead of child controls, so nothing is produced for this
        /// area until render time.
        /// </summary>
        private void BuildScriptsContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderScripts);
        }

        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            // Writes leading whitespace and then lets the platform helper emit the extensions
            // registered under the monitoring script path. The cast throws InvalidCastException if
            // Platform is not a PlatformHelper.
            output.Write("\n    ");
            ((PlatformHelper)Platform).RenderExtensions("/calvanex/monitoring/js");
        }

        /// <summary>
        /// Unlike the other areas, the styles are a fixed literal added once at build time. The
        /// rules lay out the two QR code panels side by side, center the scan state text, and keep
        /// both modal filter containers hidden until their dialogs open them.
        /// </summary>
        private void BuildStylesContent(Control container)
        {
            // AddParsedSubObject is an explicit interface member of Control, so the container has
            // to be seen through IParserAccessor before it can be called.
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\n    <style type=\"text/css\">    \n        .separated-line {\n            margin: 40px 0;\n        } \n\n        #qrcode img {\n            margin-left: auto;\n            margin-right: auto;\n        }\n\n        #qrcode {\n            margin: 0 auto;\n            margin-top: 0px;\n            margin-bottom: 0px;\n            display: table;\n        }\n        \n        #scan-state {\n            margin: 15px 0;\n            text-align: center;\n            font-size: large;\n        }\n\n        #scrolling-appointment-filter-modal,\n        #scrolling-groups-filter-modal {\n            display: none;\n        }\n\n        #qr-codes-wrapper {\n            margin: 0 auto;\n            margin-top: 21px;\n            margin-bottom: 23px;\n            display: table;\n            overflow: hidden; \n        }\n\n        #static-qr-wrapper {\n            float:left;\n        }\n\n        #dynamic-qr-wrapper {\n            float:left;\n            margin-left: 21px;\n        }\n\n        .qrCodeCaption {\n            margin-top: 10px;\n        }\n    </style>\n"));
        }

        /// <summary>
        /// Same pattern as the script area: the body is produced entirely by RenderContent when the
        /// placeholder renders.
        /// </summary>
        private void BuildContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// Writes the page body in document order, and the order matters. The partial dialogs and
        /// the table must exist before the closing script runs, because that script looks elements
        /// up by id (#search-results, #study-flow-filter, #tree-dialog-by-qrcode and others) and
        /// binds view models to them on document ready.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // Called without a model argument, RenderPartial passes this page's ViewData, so the
            // partial receives the MonitoringIndexViewModel itself.
            Html.RenderPartial("EmployeeProfileResultInfo");
            // The finish-profiles dialog starts from an empty view model. The matching
            // finishProfiles table action is added only when AllowFinishProfiles and
            // AllowShiftProfiles are both true.
            Html.RenderPartial("EmployeeProfilesFinish", new BulkMonitoringFinishProfilesViewModel());
            // The QR code dialog needs the group list, so it is copied from the page model into
            // the partial's model.
            Html.RenderPartial("LoadByQrCode", new LoadByQrCodeViewModel { Groups = Model.Groups });

            // Same flag as the assignedProfilesFile table action below, so the dialog and its
            // button appear or disappear together.
            if (Model.AllowAssignedProfilesSynchronization)
                Html.RenderPartial("AssignedProfilesFile", new AssignedProfilesFileViewModel());

            // DateTime.Now is server local time, so the shift dialog opens on the server's current
            // date and time, not the browser's.
            Html.RenderPartial("EmployeeProfilesShift", new EmployeeProfileShiftViewModel { ShiftDate = DateTime.Now });
            // The study-flow dialog is given the URL of the Monitoring controller's
            // GetEmployeesByIds action to fetch employees from.
            Html.RenderPartial("MassAddEmployeesToStudyFlow", new MassAddEmployeesToStudyFlowModel { Url = Url.Action("GetEmployeesByIds", "Monitoring") });

            // notifyEmployees warns and stops when the selection is missing or empty. Otherwise it
            // stores the selection in the global modelToSend, which is global because it has no
            // var, and opens the confirm dialog. The dialog's confirm and cancel handlers further
            // down read and clear that same global.
            output.Write("<script type=\"text/javascript\">\n        function notifyEmployees(model) {\n            if (!model.selectedObj || model.selectedObj.length == 0) {\n                $.Calvanex.showWarning('");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.NoProfilesSelected);
            // profile-info-tip is a group action template with two mutually exclusive branches on
            // anyDoNotInheritIndirectProfiles: a red icon when it is true, a blue one otherwise.
            // Both call showPreparationResults with the EmployeeId of the group's first row.
            output.Write("');\n                return;\n            }\n\n            modelToSend = model.selectedObj;\n\n            $('#notify-employees-confirm-dialog').olimpdialog(\"open\");\n        };\n    \n    </script>\n    \n    <script type=\"text/html\" id=\"profile-info-tip\">\n        <div data-bind=\"if: anyDoNotInheritIndirectProfiles\">\n            <a href=\"#\" \n               class=\"icon icon-red-info action\"\n               title=\"");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.PreparationResults);
            output.Write("\"\n               data-bind=\"click: function () { showPreparationResults($data.rows()[0].EmployeeId()) }\"></a>\n        </div>\n        \n        <div data-bind=\"ifnot: anyDoNotInheritIndirectProfiles\">\n            <a href=\"#\" \n               class=\"icon icon-blue-info action\"\n               title=\"");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.PreparationResults);
            // The group header shows the employee name with a hover tooltip. The tooltip is placed
            // at the name's offset shifted right by its full outer width, and its content comes
            // from makeContentForUserInfo, which is assigned only after the i18n namespace loads.
            // The body template renders notification entries as one row spanning seven columns,
            // and every other group as a header row followed by tableBodyTemplate with the group
            // as data.
            output.Write("\"\n               data-bind=\"click: function () { showPreparationResults($data.rows()[0].EmployeeId()) }\"></a>\n        </div>\n    </script>\n    \n    <script id=\"group-header-template-with-tool-tip\" type=\"text/html\">\n         <td class=\"highlight\"></td> <!-- // Отступ слева. -->\n         <!-- ko if: $root.groupActions().length -->\n             <td class=\"actions\" data-bind=\"foreach: $root.groupActions\">\n                 <!-- ko ifnot: $data.templateId -->\n                     <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n                 <!-- /ko -->\n         \n                 <!-- ko if: $data.templateId -->\n                     <!-- ko template: { name: templateId, data: $parent } --> <!-- /ko -->\n                 <!-- /ko -->\n             </td>\n         <!-- /ko -->\n         \n         <td data-bind=\"attr: { colSpan: $root.columnsCount }\">\n             <span class=\"monitoring-employee-name\" style=\"cursor: pointer;\" data-bind=\"text: name, event: {\n                    mouseover: function (data, event) {\n                        var content = makeContentForUserInfo(data);\n                        var domEl = $(event.target);\n                        var pos = domEl.offset();\n                        pos.left += domEl.outerWidth(true);\n                        $.Calvanex.FloatTip.showToolTip(content, pos);\n                    },\n                    mouseout: $.Calvanex.FloatTip.hideToolTip}\"></span>\n         </td>\n    </script>\n\n    <script id=\"table-groups-template-with-tool-tip\" type=\"text/html\">\t\t\n        <!-- ko foreach: groups -->\n            <!-- ko if: $data.isNotification -->\n               <tr class=\"table-row-notification\">\n                   <td colspan=\"7\" data-bind=\"text: displayName\"></td>\n               </tr>\n            <!-- /ko -->\n        \n            <!-- ko ifnot: $data.isNotification -->\n                <tr class=\"odd grouping\" data-bind=\"template: 'group-header-template-with-tool-tip'\"></tr>\n                <!-- ko template: { name: 'tableBodyTemplate', data: $data } -->\t\n                <!-- /ko -->\t\n            <!-- /ko -->\n        <!-- /ko --></script>\n\n    ");

            // The form opened here is closed by the check on the same flag near the end. Because
            // the results table renders between them, its row checkboxes
            // (ScheduleModel.KnowledgeControlSchedule) are posted with the report form.
            if (Model.AllowGenerateReport)
            {
                output.Write("<form action=\"");
                output.Write(Url.Action("Generate", "ReportGenerator"));
                // The hidden sort-column and sort-asc inputs are empty in the markup. submitForm
                // copies the table's current sorting into them just before it submits.
                output.Write("\" id=\"generate-form\" autocomplete=\"off\" method=\"post\">\n            <div id=\"generate-schedule\">\n                <h1>");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.ScheduleForming);
                // The settings table starts with display none and is shown through the visible
                // binding once scheduleExpanded turns true. The toggle link text switches between
                // the localized Show and Hide strings.
                output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleScheduleLinkText, click: toggleScheduleCollapse\"></a>)</h1>\n                <div class=\"block\" >\n                    <input type=\"hidden\" name=\"ScheduleModel.SortColumn\" id=\"sort-column\"/>\n                    <input type=\"hidden\" name=\"ScheduleModel.SortAsc\" id=\"sort-asc\"/>\n                    <table class=\"form-table\" data-bind=\"visible: scheduleExpanded\" style=\"display: none\">\n                        <tr class=\"first\">\n                            <th>");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.TemplateHeader);
                output.Write("</th>\n                            <td>\n                                ");
                // Renders the InPlace child action of ProfilesReportManager inline, so that
                // controller's output becomes part of this form.
                Html.RenderAction("InPlace", "ProfilesReportManager");
                output.Write("</td>\n                        </tr>\n                        <tr>\n                            <th>");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.AllResults);
                output.Write("</th>\n                            <td class=\"checkbox\">\n                                ");
                // MVC turns underscores in anonymous-object property names into hyphens, so
                // data_bind becomes data-bind. The element id is taken from the expression
                // (AllEntities), and submitForm reads that id.
                output.Write(Html.CheckBoxFor(m => m.AllEntities, new { Name = "ScheduleModel.AllEntities", data_bind = "checked: AllResults", style = "margin-right: 10px; vertical-align: middle;" }));
                output.Write("\n                                <div class=\"visible-inline-block\" data-bind=\"visible: AllResults\">\n                                    <div class=\"calvanex-validation-error\">\n                                        <span class=\"field-validation-valid\" data-valmsg-for=\"ScheduleModel.RangeBegin\" data-valmsg-replace=\"true\"></span>\n                                    </div>\n                                    <div class=\"calvanex-validation-error\">\n                                        <span class=\"field-validation-valid\" data-valmsg-for=\"ScheduleModel.RangeEnd\" data-valmsg-replace=\"true\"></span>\n                                    </div>\n                                    <label>");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.RangeBeginName);
                output.Write("</label>\n                                    ");
                // The id RangeBegin comes from the expression. The field-validation spans above
                // and the Validate calls in the script both find the field through this id.
                output.Write(Html.TextBoxFor(m => m.RangeBegin, new { Name = "ScheduleModel.RangeBegin", data_bind = "value: RangeBegin", style = "border: 1px solid #ccc;" }));
                output.Write("\n                                    <label>");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.RangeEndName);
                output.Write("</label>\n                                    ");
                // RangeEnd mirrors RangeBegin. The Knockout defaults set later are 1 and 1000.
                output.Write(Html.TextBoxFor(m => m.RangeEnd, new { Name = "ScheduleModel.RangeEnd", data_bind = "value: RangeEnd", style = "border: 1px solid #ccc;" }));
                // The order-by row is hidden while AllResults is checked.
                output.Write("\n                                </div>\n                            </td>\n                        </tr>\n                        <tr data-bind=\"hidden: AllResults\">\n                            <th>");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.OrderBy);
                output.Write("</th>\n                            <td>\n                                ");
                // Options come from Model.OrderVariants. The combobox widget is applied later
                // through the #generate-schedule select selector.
                output.Write(Html.DropDownList("OrderBy", Model.OrderVariants, new { Name = "ScheduleModel.OrderBy" }));
                // A plain button of type button does not submit by itself. submitForm decides
                // whether the form is posted.
                output.Write("\n                            </td>\n                        </tr>\n                        <tr class=\"last\">\n                            <td colspan=\"2\">\n                                <button type=\"button\" onclick =\"submitForm(this.form);\">");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.GenerateSchedule);
                output.Write("</button>\n                            </td>\n                        </tr>\n                    </table>\n                </div>\n            </div>\n    ");
            }

            // Tree picker inside the appointment modal container, with search, checkboxes and
            // buttons, localized to the current UI culture. The dialog code below loads its items
            // when the dialog opens and reads its branches when Choose is pressed.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions
            {
                Id = "scrolling-appointment-filter",
                ScrollingContainerId = "scrolling-appointment-filter-modal",
                Search = true,
                Checkboxes = true,
                Buttons = true,
                Height = 500,
                Locale = CultureInfo.CurrentUICulture.Name
            });
            // Group tree picker for the groups modal. It sets no Checkboxes option, unlike the
            // appointment picker.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions
            {
                Id = "scrolling-groups-filter",
                ScrollingContainerId = "scrolling-groups-filter-modal",
                Search = true,
                Buttons = true,
                Height = 500,
                Locale = CultureInfo.CurrentUICulture.Name
            });

            // The search form starts hidden and becomes a collapsible block with a localized
            // header once the script runs.
            output.Write("<h1>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Schedule);
            output.Write("</h1>\n    <div class=\"block\">\n        <div id=\"search-form\" style=\"display: none\">\n\n            ");
            // Keeps ConcreteEmployeeId in the form so a page opened for one employee keeps that
            // id, which the script also pre-fills into searchData.
            output.Write(Html.HiddenFor(m => m.ConcreteEmployeeId));
            output.Write("\n\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.FullName);
            // The ScheduleModel.* names let these inputs post with the report form when it exists.
            // The Knockout bindings feed searchData, which applyFilter sends to the table.
            output.Write("</th>\n                    <td>\n                        <input id=\"employee-name\" name=\"ScheduleModel.FullName\" type=\"text\" data-bind=\"value: searchData.EmployeeFullName\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Profile);
            output.Write("</th>\n                    <td>\n                        <input id=\"profiles-name-list\" name=\"ScheduleModel.ProfileName\" type=\"text\" data-bind=\"value: searchData.ProfileName\" />\n                    </td>\n                </tr>\n                ");

            // The tags row, the tags multiselect setup and the tag lines in applyFilter and
            // clearFilter are all gated by AllowProfileTags. Those script lines call the widget on
            // #profiles-tags-list, so they rely on this row being rendered under the same flag.
            if (Model.AllowProfileTags)
            {
                output.Write("<tr>\n                    <th>");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.ProfileTags);
                output.Write("</th>\n                    <td>\n                        <input id=\"profiles-tags-list\" name=\"ScheduleModel.ProfileTags\" type=\"text\" data-bind=\"value: searchData.ProfileTags\"/>\n                    </td>\n                </tr>\n                ");
            }

            output.Write("<tr>\n                    <th>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Company);
            output.Write("</th>\n                    <td>\n                        <input id=\"company-name\" name=\"ScheduleModel.EmployeeCompany\" type=\"text\" data-bind=\"value: searchData.CompanyName\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Placement);
            output.Write("</th>\n                    <td>\n                        <input id=\"placement-name\" name=\"ScheduleModel.EmployeePlacement\" type=\"text\" data-bind=\"value: searchData.PlacementName\" />\n                    </td>\n                </tr>\n                ");

            // The study-flow row appears only with AllowStudyFlow. clearFilter clears its
            // multiselect under the same flag.
            if (Model.AllowStudyFlow)
            {
                output.Write("<tr>\n                    <th>");
                output.Write(Calvanex.I18N.Calvanex.Employee.StudyFlow);
                output.Write("</th>\n                    <td>\n                        <input id=\"study-flow-filter\" name=\"ScheduleModel.StudyFlowIdString\" type=\"text\" data-bind=\"value: searchData.StudyFlowIds\" />\n                    </td>\n                </tr>\n                ");
            }

            output.Write("<tr>\n                    <th>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Snils);
            // Bound to searchData.SnilsValue, which starts as an empty string and is reset to one
            // by clearFilter.
            output.Write("</th>\n                    <td>\n                        <input id=\"snils-value\" Name = \"ScheduleModel.SnilsValue\" style=\"width: 100%\" type=\"text\" data-bind=\"value: searchData.SnilsValue\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Appointment);
            // The hidden input carries searchData.AppointmentIds, which the appointment dialog's
            // Choose handler and applyFilter fill.
            output.Write("</th>\n                    <td>\n                        <input type=\"hidden\" name=\"ScheduleModel.EmployeeAppointmentIds\" data-bind=\"value: searchData.AppointmentIds\"/>\n                        ");
            // Read-only view of the chosen appointments. Its button link id is wired in the script
            // to open the appointment modal, and its container is hidden whenever the choice is
            // empty.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions
            {
                Id = "scrolling-appointment-filter-view",
                ScrollingContainerId = "scrolling-appointment-filter-view-container",
                ButtonLinkId = "scrolling-appointment-filter-btn",
                ButtonLinkTitle = Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog,
                Width = 800,
                ViewOnly = true,
                Locale = CultureInfo.CurrentUICulture.Name
            });
            output.Write("</td>\n                </tr>\n                <tr>\n                    <th>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Group);
            // Same arrangement as the appointments: a hidden GroupIds input plus a view-only tree
            // whose button opens the groups modal.
            output.Write("</th>\n                    <td>\n                        <input type=\"hidden\" name=\"ScheduleModel.GroupIdsString\" data-bind=\"value: searchData.GroupIds\"/>\n                        ");
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions
            {
                Id = "scrolling-groups-filter-view",
                ScrollingContainerId = "scrolling-groups-filter-view-container",
                ButtonLinkId = "scrolling-groups-filter-btn",
                ButtonLinkTitle = Calvanex.I18N.Domain.Group.TitleTreeDialog,
                Width = 800,
                ViewOnly = true,
                Locale = CultureInfo.CurrentUICulture.Name
            });
            // The Week, Month and Year links call setPeriodWeek, setPeriodMonth and setPeriodYear.
            // The two date inputs later get a datepicker and an input mask.
            output.Write("</td>\n                </tr>\n                <tr id=\"period\">\n                    <th class=\"period-head\">");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Period);
            output.Write("</th>\n                    <td class=\"date-span\">\n                        <div class=\"set-period-menu\">\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodWeek\">");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Week);
            output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodMonth\">");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Month);
            output.Write("</a>\n                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodYear\">");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Year);
            output.Write("</a>\n                        </div>\n                        <div>\n                            <span>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.PeriodBegin);
            output.Write("</span>\n                            <input type=\"text\" name=\"ScheduleModel.DateBegin\" data-bind=\"value: searchData.DateBegin\" />\n                            <span>");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.PeriodEnd);
            output.Write("</span>\n                            <input type=\"text\" name=\"ScheduleModel.DateEnd\" data-bind=\"value: searchData.DateEnd\" />\n                        </div>\n                    </td>\n                </tr>\n                    \n                ");

            // The indirect-profiles checkbox is rendered only for users whose model flag
            // IsInheritIndirectProfilesRole is set. The anyDoNotInheritIndirectProfiles check in
            // profile-info-tip relates to this setting.
            if (Model.IsInheritIndirectProfilesRole)
            {
                output.Write("<tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
                output.Write(Calvanex.I18N.Calvanex.Monitoring.DoNotInheritIndirectProfiles);
                output.Write("</th>\n                    <td class=\"checkbox\">\n                        <input id=\"do-not-inherit-indirect-profiles\" \r\n                                name=\"ScheduleModel.DoNotInheritIndirectProfiles\" \r\n                                type=\"checkbox\" \r\n                                data-bind=\"checked: searchData.DoNotInheritIndirectProfiles\" />\n                    </td>\n                </tr>\n                ");
            }

            // Unlike the flagged rows around it, this checkbox is always rendered.
            output.Write("<tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
            output.Write(Calvanex.I18N.Domain.LearningCenter.OnlyEmployeesWithAllPassedProfiles);
            output.Write("</th>\n                    <td class=\"checkbox\">\n                        <input id=\"only-employees-with-all-passed-profiles\" \r\n                                name=\"ScheduleModel.OnlyEmployeesWithAllPassedProfiles\" \r\n                                type=\"checkbox\" \r\n                                data-bind=\"checked: searchData.OnlyEmployeesWithAllPassedProfiles\" />\n                    </td>\n                </tr>\n                ");

            // Offered only when AllowCheckboxOnlyUnscheduledProfiles is set, yet clearFilter still
            // resets OnlyUnscheduledProfiles to false in every case.
            if (Model.AllowCheckboxOnlyUnscheduledProfiles)
            {
                output.Write("<tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
                output.Write(Calvanex.I18N.Domain.LearningCenter.OnlyUnscheduledProfiles);
                output.Write("</th>\n                    <td class=\"checkbox\">\n                        <input id=\"only-unscheduled-profiles\" \r\n                                name=\"ScheduleModel.OnlyUnscheduledProfiles\" \r\n                                type=\"checkbox\" \r\n                                data-bind=\"checked: searchData.OnlyUnscheduledProfiles\" />\n                    </td>\n                </tr>\n                ");
            }

            output.Write("<tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
            output.Write(Calvanex.I18N.Domain.LearningCenter.NotPassedProfiles);
            // Search and Clear are plain buttons bound to applyFilter and clearFilter, so Enter in
            // a field does not run a search.
            output.Write("</th>\n                    <td class=\"checkbox\">\n                        <input id=\"include-profiles-without-any-passed\" \r\n                                name=\"ScheduleModel.IncludeProfilesWithoutAnyPassed\" \r\n                                type=\"checkbox\" \r\n                                data-bind=\"checked: searchData.IncludeProfilesWithoutAnyPassed\" />\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click: applyFilter\">");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Search);
            output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearFilter\">");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Clear);
            output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n        ");

            // Results are grouped by EmployeeIdAsString, so each employee becomes one group drawn
            // by the tooltip body template, with profile-info-tip as the group action. SelectUrl
            // puts EmployeeFullName and ConcreteEmployeeId into the GetProfileResults URL as route
            // values. Row checkboxes appear when any of AllowGenerateReport, AllowShiftProfiles or
            // AllowStudyFlow is true. Pages hold 50 rows by default.
            var tableOptions = new TableOptions
            {
                BodyTemplate = "table-groups-template-with-tool-tip",
                SelectUrl = Url.Action("GetProfileResults", new { Model.EmployeeFullName, Model.ConcreteEmployeeId }),
                GroupBy = "EmployeeIdAsString",
                GroupActions = new RowAction[] { new TemplateAction("profile-info-tip") },
                PagingDefaultSize = 50,
                Checkboxes = Model.AllowGenerateReport || Model.AllowShiftProfiles || Model.AllowStudyFlow,
                RowsHighlighting = true,
                CheckboxesName = "ScheduleModel.KnowledgeControlSchedule",
                UseSearchLoadSync = true,
                Columns = new[]
                {
                    new ColumnOptions("ProfileName", Calvanex.I18N.Calvanex.Monitoring.Profile, null, true, null),
                    new ColumnOptions("Periodicity", Calvanex.I18N.Calvanex.Monitoring.Periodicity, null, true, null),
                    new ColumnOptions("DatePassed", Calvanex.I18N.Calvanex.Monitoring.DatePreviousPassed, null, true, null),
                    new ColumnOptions("ExamEarlyAccessDate", Calvanex.I18N.Calvanex.Monitoring.ExamEarlyAccessDate, null, true, null),
                    new ColumnOptions("NextDate", Calvanex.I18N.Calvanex.Monitoring.NextDate, null, true, null)
                },
                Actions = new RowAction[] { new TemplateAction("profile-results-action") }
            };

            // Buttons are collected in a list so the flag checks can add them conditionally. The
            // list keeps insertion order when it is turned into the array.
            var tableActions = new List<TableAction>();

            if (Model.AllowShiftProfiles)
                tableActions.Add(new CustomTableAction("shiftProfileNextDate", string.Empty, Calvanex.I18N.Calvanex.Monitoring.Shift, new { @class = "shiftProfile" }) { Disabled = false });

            // Finish needs both AllowFinishProfiles and AllowShiftProfiles, not
            // AllowFinishProfiles alone.
            if (Model.AllowFinishProfiles && Model.AllowShiftProfiles)
                tableActions.Add(new CustomTableAction("finishProfiles", string.Empty, Calvanex.I18N.Calvanex.Monitoring.FinishProfiles, null) { Disabled = false });

            if (Model.AllowShiftProfiles)
                tableActions.Add(new CustomTableAction("shiftProfileNextDateAsUnscheduled", string.Empty, Calvanex.I18N.Calvanex.Monitoring.AddUnscheduled, null) { Disabled = false });

            // The QR code assignment button is added whatever the flags are.
            tableActions.Add(new CustomTableAction("loadByQrCode", string.Empty, Calvanex.I18N.Calvanex.Monitoring.AssignByQrCode, null) { Disabled = false });

            if (Model.AllowAssignedProfilesSynchronization)
                tableActions.Add(new CustomTableAction("assignedProfilesFile", string.Empty, Calvanex.I18N.Calvanex.Monitoring.AssignByFile, null) { Disabled = false });

            // This action gets an explicit element id, the only action here given one, and unlike
            // the others it leaves Disabled unset.
            if (Model.AllowStudyFlow)
                tableActions.Add(new CustomTableAction("MassAddEmployeesToStudyFlow", string.Empty, Calvanex.I18N.Calvanex.Monitoring.AddToStudyFlow, null, new { id = "monitoring-open-mass-add-employees-to-study-flow-dialog-button" }));

            // Notify is added with no flag check. Its name matches the notifyEmployees script
            // function written above.
            tableActions.Add(new CustomTableAction("notifyEmployees", string.Empty, Calvanex.I18N.Calvanex.Monitoring.Notify, null));

            tableOptions.TableActions = tableActions.ToArray();
            // The table element gets the id search-results. The script later takes the table's
            // Knockout view model from it with $('#search-results').data('viewModel').
            TableHelpers.Table(Html, tableOptions, new { id = "search-results" });

            output.Write("</div>\n    \n    ");

            // Closes the report form opened under the same flag before the table, so the form tags
            // stay balanced.
            if (Model.AllowGenerateReport)
                output.Write("</form>\n    ");

            // Body of the notify confirmation dialog. The script turns this div into a modal with
            // Confirm and Cancel buttons.
            output.Write("<div id=\"notify-employees-confirm-dialog\">\n        ");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.NotifyEmployessConfirmText);
            // Custom-validation extensions are rendered after the dialog markup and before the
            // main script block.
            output.Write("\n    </div>\n\n");
            ((PlatformHelper)Platform).RenderExtensions("/calvanex/custom-validation");
            // submitForm posts only when AllEntities is unchecked, or when both range fields pass
            // validation. For example, with AllEntities checked and an invalid RangeBegin, nothing
            // is submitted. isFileEmpty shows its message when a file is chosen whose size is
            // zero. clearInput empties the input and hides the message. The appointment modal is
            // created closed, 610 pixels wide, not resizable.
            output.Write("<script type=\"text/javascript\">  \n        function submitForm(form) {\n            if (!$('#AllEntities').prop('checked') || ($('#RangeBegin').valid() && $('#RangeEnd').valid())) {\n                var table = $('#search-results').data('viewModel');\n                $(\"#sort-column\").val(table.sorting().name);\n                $(\"#sort-asc\").val(table.sorting().asc);\n                form.submit();\n            }\n        }\n\n        function Validate(selector) {\n            $(selector).valid();\n        }\n\n        function updateCombobox(selector) {\n            var combobox = $(selector).data('ui-combobox');\n            if (typeof combobox !== \"undefined\") {\n                var selectedOption = combobox._selectedOption;\n                combobox.textBox.val(selectedOption);\n            }\n        }\n\n        function isFileEmpty(selectorInput, selectorMessage) {\n            var message = $(selectorMessage);\n            message.hide();\n\n            var protocolFileElement = $(selectorInput)[0];\n\n            if (protocolFileElement.files.length > 0 && protocolFileElement.files[0].size == 0)\n                message.show();\n        }\n\n        function clearInput(selectorInput, selectorMessage) {\n            $(selectorInput).val('');\n            $(selectorMessage).hide();\n        }\n\n        $(function () {\n            $('#scrolling-appointment-filter-modal').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: '");
            output.Write(Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog);
            output.Write("',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    '");
            output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            // Choose copies the picker's branches into the view tree and hides the view container
            // when nothing was picked. It then strips the a# prefix from each selected id and
            // joins with join's default comma; for example a#12 and a#7 become 12,7. Last, it
            // collapses the picker and clears its search.
            output.Write("': function () {\n                        $(\"#scrolling-appointment-filter-view-container\").show();\n\n                        var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                        var appointmentFilterView = $(\"#scrolling-appointment-filter-view\")[0];\n\n                        appointmentFilterView.items = appointmentFilter.branches;\n\n                        if (appointmentFilterView.items.length === 0)\n                            $(\"#scrolling-appointment-filter-view-container\").hide();\n\n                        var appointmentIds = '';\n\n                        if (appointmentFilterView.selected && appointmentFilterView.selected.length > 0) {\n                            appointmentIds = appointmentFilterView.selected.map(function (a) { return a.id.substring(\"a#\".length)}).join();\n                        }\n\n                        filterViewModel.searchData.AppointmentIds(appointmentIds);\n                        appointmentFilter.expand = false;\n                        appointmentFilter.clearSearch = true;\n                        $(this).olimpdialog('close');\n                    },\n                    '");
            output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // Cancel and onClose both collapse the picker and clear its search without touching
            // the selection. onOpen shows a spinner and posts for the appointment tree. It marks
            // items whose id equals one already selected in the view tree, assigns the items,
            // hides the spinner and recenters the dialog, because the content has grown.
            output.Write("': function () {\n                        var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                        appointmentFilter.expand = false;\n                        appointmentFilter.clearSearch = true;\n                        $(this).olimpdialog('close');\n                    }\n                },\n                onOpen: function (event) {\n                    var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                    var dialog = event.uiDialog[0];\n                    var spinerContainer = $('#scrolling-appointment-filter-modal');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUserWithAppointments', {}, function (json) {\n                        var treeView = $(\"#scrolling-appointment-filter-view\")[0];\n                        var selected = treeView.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id === json[i].id) {\n                                        json[i].selected = true;\n                                        break;\n                                    }\n                                }\n                            }\n                        }\n\n                        appointmentFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n                    });\n                },\n                onClose: function () {\n                    var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                    appointmentFilter.expand = false;\n                    appointmentFilter.clearSearch = true;\n                }\n            });\n\n            $('#scrolling-appointment-filter-btn').click(function () {\n                $('#scrolling-appointment-filter-modal').olimpdialog('open');\n            });\n\n            // groups\n            $('#scrolling-groups-filter-modal').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: '");
            // The groups modal copies the appointment modal's size and modal settings.
            output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);
            output.Write("',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    '");
            output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            // Choose builds the group ids by appending each id with a trailing underscore and then
            // dropping the last character. For example ids 3 and 9 give 3_9_ and then 3_9, and an
            // empty selection leaves an empty string.
            output.Write("': function () {\n                        $(\"#scrolling-groups-filter-view-container\").show();\n\n                        var groupFilter = $(\"#scrolling-groups-filter\")[0];\n                        var groupFilterView = $(\"#scrolling-groups-filter-view\")[0];\n                        groupFilterView.items = groupFilter.branches;\n\n                        if (groupFilterView.items.length === 0)\n                            $(\"#scrolling-groups-filter-view-container\").hide();\n\n                        var groups = \"\";\n\n                        for (var i = 0; i < groupFilterView.selected.length; i++)\n                            groups += groupFilterView.selected[i].id + \"_\";\n\n                        if (groups.length > 0)\n                            groups = groups.substring(0, groups.length - 1);\n\n                        filterViewModel.searchData.GroupIds(groups)\n\n                        $(this).olimpdialog('close');\n                    },\n                    '");
            output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // The groups onOpen posts without a data argument and restores earlier selections the
            // same way as the appointments. notifyRun is shared by the notify handlers: it is set
            // when a request starts and cleared when it ends.
            output.Write("': function () {\n                        $(this).olimpdialog('close');\n                    }\n                },\n                onOpen: function (event) {\n                    var groupFilter = $(\"#scrolling-groups-filter\")[0];\n\n                    var spinerContainer = $('#scrolling-groups-filter-modal');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n                    var dialog = event.uiDialog[0];\n                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', function (json) {\n                        var treeView = $(\"#scrolling-groups-filter-view\")[0];\n                        var selected = treeView.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id == json[i].id) {\n                                        json[i].selected = true;\n                                        break;\n                                    }\n                                }\n                            }\n                        }\n\n                        groupFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n                    });\n                }\n            });\n\n            var notifyRun = false;\n\n            $('#notify-employees-confirm-dialog').olimpdialog({\n                autoOpen: false,\n                width: 600,\n                title: '");
            output.Write(Calvanex.I18N.Calvanex.StudyFlow.ConfirmModalTitle);
            output.Write("',\n                resizable: false,\n                modal: true,\n                buttons: {\n                    '");
            output.Write(Calvanex.I18N.Calvanex.StudyFlow.ConfirmButton);
            // Confirm returns at once while a request is running. Otherwise it builds FormData
            // with indexed names such as Profiles[0].EmployeeId and Profiles[0].ProfileId, so the
            // MVC model binder can rebuild the list. It clears modelToSend and then posts.
            // contentType and processData are false so jQuery sends the FormData as multipart
            // untouched, and global false keeps global ajax handlers out of this request.
            output.Write("': function () {\n                        if (notifyRun) {\n                            return;\n                        }\n\n                        var request = new FormData();\n\n                        $.each(modelToSend, function (i, e) {\n                            request.append(\"Profiles[\" + i + \"].EmployeeId\", e.EmployeeId());\n                            request.append(\"Profiles[\" + i + \"].ProfileId\", e.ProfileId());\n                        });\n\n                        notifyRun = true;\n\n                        modelToSend = null;\n\n                        $.ajax({\n                            url: '");
            // Url.Action without a controller name resolves Notify on the controller that is
            // rendering this page.
            output.Write(Url.Action("Notify"));
            // Success and failure both clear notifyRun. The dialog closes right away without
            // waiting for the response.
            output.Write("',\n                            data: request,\n                            type: 'POST',\n                            contentType: false,\n                            processData: false,\n                            global: false,\n                            success: function (response) {\n                                if (response.Success) {\n                                    $.Calvanex.showSuccess(response.Message);\n                                } else {\n                                    $.Calvanex.showError(response.Message);\n                                }\n\n                                notifyRun = false;\n                            }\n                        }).fail(function (r) {\n                            $.Calvanex.showError(r.responseText);\n\n                            notifyRun = false;\n                        });\n\n                        $(this).olimpdialog('close');\n                    },\n                    '");
            output.Write(Calvanex.I18N.Calvanex.StudyFlow.CancelButton);
            // Cancel drops the pending selection. Once the monitoring i18n namespace loads,
            // makeContentForUserInfo is assigned as a global. It builds the tooltip from the first
            // row's group, company and appointment, and shows a dash when a value is missing, or
            // empty for the appointment. getAttributeNode sets the label through innerHTML and the
            // value through textContent.
            output.Write("': function () {\n                        modelToSend = null;\n\n                        $(this).olimpdialog('close');\n                    }\n                }\n            });\n\n            $('#scrolling-groups-filter-btn').click(function () {\n                $('#scrolling-groups-filter-modal').olimpdialog('open');\n            });\n\n            $.i18n.loadNamespace(\"Calvanex.Monitoring.I18N\", function () {\n                var getAttributeNode = function (name, content) {\n                    var result = document.createElement(\"div\");\n                    var nameNode = document.createElement(\"span\");\n                    nameNode.innerHTML = name + \": \";\n                    nameNode.style.fontWeight = \"bold\";\n\n                    var contentNode = document.createElement(\"span\");\n                    contentNode.textContent = content;\n\n                    result.appendChild(nameNode);\n                    result.appendChild(contentNode);\n\n                    return result;\n                }\n\n                makeContentForUserInfo = function (data) {\n                    var content = document.createElement(\"div\");\n\n                    var groupName = getAttributeNode($.i18n.t(\"Calvanex.Monitoring.I18N:Group\"),\n                        data.rows()[0].GroupName ? data.rows()[0].GroupName() : \"—\");\n                    var companyName = getAttributeNode($.i18n.t(\"Calvanex.Monitoring.I18N:Organization\"),\n                        data.rows()[0].CompanyName ? data.rows()[0].CompanyName() : \"—\");\n                    var appointmentName = getAttributeNode($.i18n.t(\"Calvanex.Monitoring.I18N:Appointment\"),\n                        data.rows()[0].AppointmentName && data.rows()[0].AppointmentName() != ''\n                            ? data.rows()[0].AppointmentName()\n                            : \"—\");\n\n                    content.appendChild(groupName);\n                    content.appendChild(companyName);\n                    content.appendChild(appointmentName);\n\n                    return content;\n                }\n            });\n\n            $(\"#search-form\").collapsibleBlock({ headerText: \"");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.ResultsSearch);
            // The period inputs get a datepicker with month and year selectors and the mask
            // 99.99.99?99. The part after the question mark is optional, so both two- and
            // four-digit years are accepted.
            output.Write("\" });\n            $(\"#search-form button, #generate-schedule button\").olimpbutton();\n            $(\"#generate-schedule select\").combobox();\n            $(\"#period input\").datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n\n            setStartPositionForDateInputAfterFocus(\"#period input\");\n\n            ");

            if (Model.AllowProfileTags)
            {
                // The tags multiselect uses #**# as its separator, while the study-flow
                // multiselect below uses #*#.
                output.Write("\n            $('#profiles-tags-list').multiselect({\n                createOnEnter: false,\n                separator: \"#**#\",\n                url: '");
                output.Write(Url.Action("LookupProfileTags"));
                output.Write("'\n            });\n            ");
            }

            // markButton makes every period link normal weight and bolds only the one passed in,
            // if any. scheduleViewModel starts collapsed with AllResults false and a range of 1 to
            // 1000.
            output.Write("\n\n            var markButton = function (domElement) {\n                $(\".set-period-button\").css(\"font-weight\", \"normal\");\n\n                if (domElement)\n                    $(domElement).css(\"font-weight\", \"bold\");\n            }\n\n            var searchResultsModel = $('#search-results').data('viewModel');\n\n            var scheduleViewModel = {\n                scheduleExpanded: ko.observable(false),\n                toggleScheduleCollapse: function () {\n                    this.scheduleExpanded(!this.scheduleExpanded());\n                    return false;\n                },\n                AllResults: ko.observable(false),\n                RangeBegin: ko.observable(1),\n                RangeEnd: ko.observable(1000),\n                Snils: ko.observable('')\n            };\n\n            scheduleViewModel.toggleScheduleLinkText = ko.computed(function () {\n                return this.scheduleExpanded() ? '");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Hide);
            output.Write("' : '");
            output.Write(Calvanex.I18N.Calvanex.Monitoring.Show);
            // The name and employee id from the model go through JavaScriptStringEncode so quotes
            // and backslashes stay inside the single-quoted literals. __callback warns when the
            // table reports zero rows. AllEntities, RangeBegin and RangeEnd are computed mirrors
            // of scheduleViewModel, so every search request also carries the report range
            // settings.
            output.Write("';\n            }, scheduleViewModel);\n\n            var filterViewModel = {\n                searchData: {\n                    IsUseSearchSync: ko.observable(),\n                    EmployeeFullName: ko.observable('");
            output.Write(HttpUtility.JavaScriptStringEncode(Model.EmployeeFullName));
            output.Write("'),\n                    ConcreteEmployeeId: ko.observable('");
            output.Write(HttpUtility.JavaScriptStringEncode(Model.ConcreteEmployeeId));
            output.Write("'),\n                    ProfileName: ko.observable(),\n                    ProfileTags: ko.observable(),\n                    CompanyName: ko.observable(),\n                    PlacementName: ko.observable(),\n                    StudyFlowIds: ko.observable(\"\"),\n                    AppointmentIds: ko.observable(\"\"),\n                    GroupIds: ko.observable(\"\"),\n                    DateBegin: ko.observable(),\n                    DateEnd: ko.observable(),\n                    DoNotInheritIndirectProfiles: ko.observable(),\n                    OnlyEmployeesWithAllPassedProfiles: ko.observable(),\n                    OnlyUnscheduledProfiles: ko.observable(),\n                    IncludeProfilesWithoutAnyPassed: ko.observable(),\n                    OrderBy: ko.observable(),\n                    SnilsValue: ko.observable(\"\"),\n                    __callback: function () {\n                        if (!searchResultsModel.rowsCount()) {\n                            $.Calvanex.showWarning('");
            output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);
            output.Write("');\n                        }\n                    },\n                    AllEntities: ko.computed(function () {\n                        return scheduleViewModel.AllResults();\n                    }),\n                    RangeBegin: ko.computed(function () {\n                        return scheduleViewModel.RangeBegin();\n                    }),\n                    RangeEnd: ko.computed(function () {\n                        return scheduleViewModel.RangeEnd();\n                    })\n                },\n                applyFilter: function () {\n                    ");

            // Reads the tags from the multiselect widget as text, because the bound input value is
            // not the source of truth here.
            if (Model.AllowProfileTags)
                output.Write("\n                    this.searchData.ProfileTags($('#profiles-tags-list').data('ui-multiselect').getInputValueAsText());\n                    ");

            // applyFilter overwrites AppointmentIds and GroupIds only when the view trees have a
            // selection, joining both with underscores after stripping the a# prefix from
            // appointments. It then sets IsUseSearchSync to true, unwraps searchData into plain
            // values with ko.mapping.toJS, and passes them to the table's requestData.
            output.Write("\n\n                    var appointmentsFilter = $(\"#scrolling-appointment-filter-view\")[0];\n                    var selected = appointmentsFilter.selected;\n\n                    if (selected && selected.length > 0) {\n                        var items = selected.map(function (a) { return a.id.substring(\"a#\".length)}).join(\"_\");\n                        this.searchData.AppointmentIds(items);\n                    }\n\n                    var groupsFilter = $(\"#scrolling-groups-filter-view\")[0];\n                    var groupsSelected = groupsFilter.selected;\n                    var groups = \"\";\n                    for (var i = 0; i < groupsSelected.length; i++) {\n                        groups += groupsSelected[i].id + \"_\";\n                    }\n\n                    if (groups.length > 0) {\n                        groups = groups.substring(0, groups.length - 1);\n                        this.searchData.GroupIds(groups);\n                    }\n\n                    this.searchData.StudyFlowIds($('#study-flow-filter').val());\n                    this.searchData.IsUseSearchSync(true);\n                    var data = ko.mapping.toJS(this.searchData);\n                    searchResultsModel.requestData(data);\n                },\n                clearFilter: function () {\n                    ");

            // Clears the study-flow multiselect only when the widget was rendered under
            // AllowStudyFlow.
            if (Model.AllowStudyFlow)
                output.Write("$('#study-flow-filter').data('ui-multiselect').clear();");

            output.Write("\n\n                    this.searchData.EmployeeFullName(\"\");\n                    this.searchData.ConcreteEmployeeId(\"\");\n\n                    ");

            // The tag value and the tag widget are both reset, and only when tags exist.
            if (Model.AllowProfileTags)
                output.Write("\n                    this.searchData.ProfileTags(\"\");\n                    $('#profiles-tags-list').data('ui-multiselect').clear();\n                    ");

            // clearFilter empties both pickers and both view trees, hides the view containers,
            // resets every searchData field and runs the search again. setPeriodWeek covers seven
            // days, today plus six, for example day 10 to day 16. Month and Year move the end date
            // forward and then back one day, so from the 15th the month period ends on the 14th of
            // the next month. setMonth rolls over into the following month when that day does not
            // exist in the target month. The DateBegin and DateEnd subscriptions unbold the period
            // links on any date change. setPeriod sets both dates before calling markButton, so
            // the chosen link ends up bold. Each range subscription validates its own field and
            // also the other field when that field's value has a length above zero. The numeric
            // defaults have no length, so this cross-check starts only after the user edits a
            // value. The schedule model is bound only when #generate-schedule exists, which is
            // when AllowGenerateReport is true.
            output.Write("\n\n                    $('#company-list').combobox('select');\n                    \n                    var groupsFilter = $('#scrolling-groups-filter')[0];\n                    groupsFilter.items = [];\n\n                    var groupsFilterView = $('#scrolling-groups-filter-view')[0];\n                    groupsFilterView.items = [];\n\n                    var appointmentsFilter = $('#scrolling-appointment-filter')[0];\n                    appointmentsFilter.items = [];\n\n                    var appointmentsFilterView = $('#scrolling-appointment-filter-view')[0];\n                    appointmentsFilterView.items = [];\n\n                    $(\"#scrolling-appointment-filter-view-container\").hide();\n                    $(\"#scrolling-groups-filter-view-container\").hide();\n\n                    this.searchData.DateBegin(\"\");\n                    this.searchData.DateEnd(\"\");\n                    this.searchData.CompanyName(\"\");\n                    this.searchData.PlacementName(\"\");\n                    this.searchData.StudyFlowIds(\"\");\n                    this.searchData.AppointmentIds(\"\");\n                    this.searchData.DoNotInheritIndirectProfiles(false);\n                    this.searchData.OnlyEmployeesWithAllPassedProfiles(false);\n                    this.searchData.OnlyUnscheduledProfiles(false);\n                    this.searchData.IncludeProfilesWithoutAnyPassed(false);\n                    this.searchData.GroupIds(\"\");\n                    this.searchData.SnilsValue(\"\");\n                    this.searchData.ProfileName(\"\");\n                    var data = ko.mapping.toJS(this.searchData);\n                    searchResultsModel.requestData(data);\n                },\n                setPeriod: function(dateBegin, dateEnd, elementToMark) {\n                    this.searchData.DateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n                    this.searchData.DateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n                    markButton(elementToMark);\n                },\n                setPeriodWeek: function (item, event) {\n                    var period = 6;\n                    var dateEnd = new Date();\n                    dateEnd.setDate(dateEnd.getDate() + period);\n                    this.setPeriod(new Date(), dateEnd, event.target);\n                },\n                setPeriodMonth: function (item, event) {\n                    var period = 1;\n                    var dateEnd = new Date();\n                    dateEnd.setMonth(dateEnd.getMonth() + period);\n                    dateEnd.setDate(dateEnd.getDate() - 1);\n                    this.setPeriod(new Date(), dateEnd, event.target);\n                },\n                setPeriodYear: function (item, event) {\n                    var period = 1;\n                    var dateEnd = new Date();\n                    dateEnd.setFullYear(dateEnd.getFullYear() + period);\n                    dateEnd.setDate(dateEnd.getDate() - 1);\n                    this.setPeriod(new Date(), dateEnd, event.target);\n                }\n            };\n\n            filterViewModel.searchData.DateBegin.subscribe(function () {\n                markButton(null);\n            });\n\n            filterViewModel.searchData.DateEnd.subscribe(function () {\n                markButton(null);\n            });\n\n            scheduleViewModel.RangeBegin.subscribe(function () {\n                Validate(\"#RangeBegin\");\n                if (scheduleViewModel.RangeEnd().length > 0) {\n                    Validate(\"#RangeEnd\");\n                }\n            });\n            scheduleViewModel.RangeEnd.subscribe(function () {\n                Validate(\"#RangeEnd\");\n                if (scheduleViewModel.RangeBegin().length > 0) {\n                    Validate(\"#RangeBegin\");\n                }\n            });\n\n            ko.applyBindings(filterViewModel, $('#search-form')[0]);\n            if ($('#generate-schedule').length > 0)\n                ko.applyBindings(scheduleViewModel, $('#generate-schedule')[0]);\n\n            $('#employee-name').combobox({\n                minLength: 2,\n                dropDown: false,\n                source: function (request, response) {\n                    $.post('");
            output.Write(Url.Action("LookupEmployeeName"));
            // Employee name lookup starts at two typed characters and shows no dropdown button.
            // Choosing a group in the QR code tree dialog copies the first selected group into
            // #select-group-by-qrcode.
            output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#tree-dialog-by-qrcode').bind('afterGroupSelect', function () {\n                $('#select-group-by-qrcode').val($(\"#group-tree-display-by-qrcode\").data('viewModel').selected()[0]);\n            });\n\n            $('#company-name').combobox({\n                source: function (request, response) {\n                    $.post('");
            output.Write(Url.Action("GetCompanies"));
            // Company and placement comboboxes each post the typed term as filter to their lookup
            // actions on the current controller.
            output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#placement-name').combobox({\n                source: function (request, response) {\n                    $.post('");
            output.Write(Url.Action("GetPlacements"));
            output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#profiles-name-list').combobox({\n                source: function (request, response) {\n                    $.post('");
            // Profile names are looked up from the Monitoring controller with the typed term as
            // filter.
            output.Write(Url.Action("LookupProflesName", "Monitoring"));
            // The study-flow multiselect is set up with no flag check. When the row is not
            // rendered, the jQuery selector matches nothing.
            output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $('#study-flow-filter').multiselect({\n                createOnEnter: false,\n                separator: \"#*#\",\n                url: '");
            output.Write(Url.Action("LookupStudyFlowIds", "Monitoring"));
            output.Write("'\n            });\n        });\n    </script>\n");
        }
    }
}
