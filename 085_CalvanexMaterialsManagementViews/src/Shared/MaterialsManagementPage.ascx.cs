/*
 * Renders the materials list screen for a MaterialsPageViewModel. It renders partial templates for
 * table cells and row actions, and it chooses the heading and the table actions from
 * Model.Material and Model.DeletationAvalible. It then writes a collapsible search form, a paged
 * table that loads rows from the GetMaterials action, and a script that ties the form to the
 * table's client-side view model. FrameworkInitialize installs __RenderTree as the render
 * delegate, so every byte of output comes from that method at render time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Caching;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Calvanex.UI.Helpers;
using Calvanex.Web.Controllers.Materials;


namespace Calvanex.MaterialsManagement.Views.Shared {
    /// <summary>
    /// MaterialsManagementPageUserControl
    /// </summary>
    public  class MaterialsManagementPageUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Web.Controllers.Materials.MaterialsPageViewModel> {
        
        /// <summary>
        /// Static flag set on first construction and read only by the constructor.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0; nothing in this class assigns it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Static, so AutoHandlers is shared by every instance of this control.
        /// </summary>
        private static int __autoHandlers;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public  MaterialsManagementPageUserControl() {
            // Ties the instance to its .ascx markup path.
            this.AppRelativeVirtualPath = "~/Views/Shared/MaterialsManagementPage.ascx";
            if ((global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementPageUserControl.__initialized == false)) {
				global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementPageUserControl.__initialized = true;
            }
        }
        
		/// <summary>
		/// Controls the bindings applied automatically at the start of the control's lifetime.
		/// </summary>
		[global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                // Returns the shared static value, not a per-instance one.
                return global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementPageUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementPageUserControl.__autoHandlers = value;
            }
        }

        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // Casts the current HttpContext's application object; this needs a live Context.
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Profile property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context's profile is not a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Build the view using Literals and Generated Code.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
    // The partials are rendered before the table, whose columns and row action refer to client
    // templates by id (active-icon, exists-icon, timestamp-no-wrap, path-no-wrap, uid-no-wrap,
    // switch-material-action).
    Html.RenderPartial("~/Calvanex.MaterialsManagement/Views/Private/PathNoWrapTemplate.ascx"); 
    Html.RenderPartial("~/Calvanex.MaterialsManagement/Views/Private/UidNoWrapTemplate.ascx"); 
    Html.RenderPartial("~/Calvanex.MaterialsManagement/Views/Private/ActiveIconTemplate.ascx"); 
    Html.RenderPartial("~/Calvanex.MaterialsManagement/Views/Private/ExistsIconTemplate.ascx"); 
    // This is the only partial given extra view data: the model's controller name under the key
    // "controller".
    Html.RenderPartial("~/Calvanex.MaterialsManagement/Views/Private/SwitchMaterialActionTemplate.ascx", new ViewDataDictionary { {"controller", Model.Controller} }); 
    Html.RenderPartial("~/Calvanex.MaterialsManagement/Views/Private/TimestampNoWrapTemplate.ascx"); 
    

    // Every row gets one action, which is drawn from the switch-material-action client template.
    RowAction[] actions = new [] {
        new TemplateAction("switch-material-action"),
    }; 
   

    // The table actions start empty; when deletion is unavailable and the material is not Courses,
    // the table gets an empty action array.
    List<TableAction> tableActions = new List<TableAction>(); 
           // One flag drives mass delete here and the row checkboxes in the table options below,
           // so selecting rows is possible only when deletion is offered.
           if(Model.DeletationAvalible){
               tableActions.Add(new MassDeleteAction(Url.Action("MassDelete"), 
                   I18N.Calvanex.MaterialsManagement.ConfirmDelete, I18N.PlatformShared.Delete));
           }
           
            // For Courses a download action is added, named after the downloadMaterialsArchive
            // script function; that function clicks the hidden archive link written further down.
            if(Model.Material == MaterialHeaderEnum.Courses){
            tableActions.Add(new CustomTableAction("downloadMaterialsArchive", null,
                I18N.PlatformShared.DownloadMaterialsArchive,
                    new{@class="download"}));
            }
    
    // The three heading checks are independent; a Material value other than Courses, Trainings or
    // Normatives writes no h1.
    if(Model.Material == MaterialHeaderEnum.Courses) { 
    
 __output.Write("<h1>"); __output.Write(I18N.Calvanex.MaterialsManagement.CoursesHeader); __output.Write("</h1>\n");   
    } 
    if(Model.Material == MaterialHeaderEnum.Trainings) { 
  __output.Write("<h1>"); __output.Write( I18N.Calvanex.MaterialsManagement.TrainingsHeader); __output.Write("</h1>\n");
     } 
    
    if(Model.Material == MaterialHeaderEnum.Normatives) { 
    
__output.Write("<h1>"); __output.Write(I18N.Calvanex.Info.InstalledNormatives); __output.Write("</h1>\n");     
    } 
    // The search form starts hidden, and the script turns it into a collapsible block. Its inputs
    // bind to filterViewModel.searchData, and its buttons call applyFilter and clearFilter. The
    // table then loads rows from GetMaterials, sorted by Name, ten rows per page, using doT body
    // templates.
    __output.Write("<div class=\"block\">\n    <div id=\"search-form\" style=\"display: none\">\n        <table class=\"form-table\">\n            <tr class=\"first\">\n                <th>"); __output.Write(I18N.Calvanex.MaterialsManagement.Name); __output.Write("</th>\n                <td>\n                    <input id=\"material-name\" name=\"MaterialName\" type=\"text\" data-bind=\"value: searchData.MaterialName\" />\n                </td>\n            </tr>\n            <tr>\n                <th>"); __output.Write(I18N.Calvanex.MaterialsManagement.Activity); __output.Write("</th>\n                <td>\n                    ");   __output.Write(Html.DropDownList("Activity", Model.ActivityList, new { @Name = "Activity", @data_bind = "value: searchData.Activity", @id = "activity-list" }));  __output.Write("\n                </td>\n            </tr>\n            <tr id=\"period\">\n                <th class=\"period-head\">"); __output.Write(I18N.Calvanex.MaterialsManagement.Period); __output.Write("</th>\n                <td class=\"date-span\">\n                    <div class=\"set-period-menu\">\n                        <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodWeek\">"); __output.Write(I18N.Calvanex.MaterialsManagement.Week); __output.Write("</a>\n                        <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodMonth\">"); __output.Write(I18N.Calvanex.MaterialsManagement.Month); __output.Write("</a>\n                        <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodYear\">"); __output.Write(I18N.Calvanex.MaterialsManagement.Year); __output.Write("</a>\n                    </div>\n                    <div>\n                        <span>"); __output.Write(I18N.Calvanex.MaterialsManagement.PeriodBegin); __output.Write("</span>\n                        <input type=\"text\" name=\"DateBegin\" data-bind=\"value: searchData.DateBegin\" />\n\n                        <span>"); __output.Write(I18N.Calvanex.MaterialsManagement.PeriodEnd); __output.Write("</span>\n                        <input type=\"text\" name=\"DateEnd\" data-bind=\"value: searchData.DateEnd\" />\n                    </div>\n                </td>\n            </tr>\n            <tr class=\"last\">\n                <td colspan=\"2\">\n                    <button type=\"button\" data-bind=\"click: applyFilter\">"); __output.Write(I18N.Calvanex.MaterialsManagement.Search); __output.Write("</button>\n                    <button type=\"button\" data-bind=\"click: clearFilter\">"); __output.Write(I18N.Calvanex.MaterialsManagement.Clear); __output.Write("</button>\n                </td>\n            </tr>\n        </table>\n    </div>\n    ");    Html.Table(new TableOptions {
                SelectUrl = Url.Action("GetMaterials"),
                BodyTemplateEngine = TemplateEngines.DoT,
                DefaultSortColumn = "Name",
                Checkboxes = Model.DeletationAvalible,
                Paging = true,
                PagingDefaultSize = 10,
                Columns = new[] {
                    new ColumnOptions("IsActive", I18N.Calvanex.MaterialsManagement.IsActive) { TemplateId = "active-icon" },
                    new ColumnOptions("Exists", I18N.Calvanex.MaterialsManagement.Exists) { TemplateId = "exists-icon" },
                    new ColumnOptions("Name", I18N.Calvanex.MaterialsManagement.Name),
                    new ColumnOptions("Timestamp", I18N.Calvanex.MaterialsManagement.Timestamp) { TemplateId = "timestamp-no-wrap" },
                    new ColumnOptions("Path", I18N.Calvanex.MaterialsManagement.Path) { TemplateId = "path-no-wrap" },
                    new ColumnOptions("UniqueId", I18N.Calvanex.MaterialsManagement.Id) { TemplateId = "uid-no-wrap" },
                },
                Actions = actions,
                TableActions = tableActions.ToArray()
            },
            new { @id = "materials-table" }
            ); __output.Write("</div>\n\n");
     // The hidden link exists only for Courses; the script's download function checks for it, so
     // calling it on other screens does nothing.
     if(Model.Material == MaterialHeaderEnum.Courses){
            
    __output.Write("<a id=\"getMaterialsArchive\" href=\""); __output.Write( Url.Action("GetMaterialsArchive")); __output.Write("\" hidden></a>\n");
        }
    // setPeriod sets both dates, which fires the subscriptions that clear all bold buttons, and
    // only then bolds the clicked one; reversing the order would lose the highlight. The week
    // range goes back 6 days, so from the 10th the begin date is the 4th (seven days inclusive).
    // The month range goes back one month and one more day, so from the 15th it begins on the
    // previous month's 14th. applyFilter sends searchData, and clearFilter sends only the
    // callback, which warns when no rows come back.
    __output.Write("<script type=\"text/javascript\">\n\n    function Validate(selector) {\n        $(selector).valid();\n    }\n\n    var getTableViewModel = function () {\n        return $('#materials-table').data('viewModel');\n    }\n\n    downloadMaterialsArchive = function () {\n        var el = $('#getMaterialsArchive')[0];\n        if (el !== undefined)\n            $('#getMaterialsArchive')[0].click();\n    }\n\n    $(function () {\n        $(\"#search-form\").collapsibleBlock({ headerText: \""); __output.Write(I18N.Calvanex.MaterialsManagement.CourseSearch); __output.Write("\" });\n        $(\"#search-form button, #generate-schedule button\").olimpbutton();\n\n        $(\"#period input\").datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n        $(\"#activity-list\").combobox();\n\n        setStartPositionForDateInputAfterFocus(\"#period input\");\n\n        var markButton = function (domElement) {\n            $(\".set-period-button\").css(\"font-weight\", \"normal\");\n\n            if (domElement)\n                $(domElement).css(\"font-weight\", \"bold\");\n        }\n            \n        var searchResultsModel = getTableViewModel();\n                \n        var filterViewModel = {\n            searchData: {\n                MaterialName: ko.observable(),\n                DateBegin: ko.observable(),\n                DateEnd: ko.observable(),\n                Activity: ko.observable(),\n                __callback: function () {\n                    var viewModel = getTableViewModel();\n                    if (!viewModel.rowsCount()) {\n                        $.Calvanex.showWarning('"); __output.Write(I18N.PlatformShared.NoResultsFound); __output.Write("');\n\n                    }\n                }\n            },\n            applyFilter: function () {\n                var data = ko.mapping.toJS(this.searchData);\n                searchResultsModel.requestData(data);\n            },\n            clearFilter: function () {\n                this.searchData.MaterialName(\"\");\n                this.searchData.DateBegin(\"\");\n                this.searchData.DateEnd(\"\");\n                $('#activity-list').combobox('select');\n                searchResultsModel.requestData({ __callback: this.searchData.__callback });\n            },\n            setPeriod: function(dateBegin, dateEnd, elementToMark) {\n                this.searchData.DateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n                this.searchData.DateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n                markButton(elementToMark);\n            },\n            setPeriodWeek: function (item, event) {\n                var period = 6;\n                var dateBegin = new Date();\n                dateBegin.setDate(dateBegin.getDate() - period);\n                this.setPeriod(dateBegin, new Date(), event.target);\n            },\n            setPeriodMonth: function (item, event) {\n                var period = 1;\n                var dateBegin = new Date();\n                dateBegin.setMonth(dateBegin.getMonth() - period);\n                dateBegin.setDate(dateBegin.getDate() - 1);\n                this.setPeriod(dateBegin, new Date(), event.target);\n            },\n            setPeriodYear: function (item, event) {\n                var period = 1;\n                var dateBegin = new Date();\n                dateBegin.setFullYear(dateBegin.getFullYear() - period);\n                dateBegin.setDate(dateBegin.getDate() - 1);\n                this.setPeriod(dateBegin, new Date(), event.target);\n            }\n        };\n\n        filterViewModel.searchData.DateBegin.subscribe(function () {\n            markButton(null);\n        });\n\n        filterViewModel.searchData.DateEnd.subscribe(function () {\n            markButton(null);\n        });\n\n        ko.applyBindings(filterViewModel, $('#search-form')[0]);\n    });\n</script>");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementPageUserControl __ctrl) {
            // The render delegate replaces child-control rendering with __RenderTree.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected override void FrameworkInitialize() {
			// The base initialization runs before the string resource pointer is set and the
			// render delegate is installed.
			base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.MaterialsManagement.Views.Shared.MaterialsManagementPageUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
