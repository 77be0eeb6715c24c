/*
 * Builds the SCORM course media-store page inside the shared materials-management master page. A
 * content template's render delegate writes these in order: four shared doT cell templates, then
 * the media-store scripts with the old-version template and heading, then the hidden search form,
 * the server-built materials table, and a script that binds the form to that table. Table columns
 * and actions refer to those templates by id, and the client script finds the table by its
 * materials-table id, so those ids must stay matched.
 */
namespace Calvanex.MaterialsManagement.Views.ScormCourses
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    using MaterialsManagementResources = global::Calvanex.I18N.Calvanex.MaterialsManagement;

    /// <summary>
    /// Has no typed model: row data reaches the browser only through the table's requests to
    /// GetMaterials, and the rest is static markup, resources and generated URLs.
    /// </summary>
    public class IndexPage : CalvanexViewPage
    {
        private const string MasterPage = "/Views/Shared/MaterialsManagement.master";
        private const string ContentPlaceHolder = "Calvanex_MaterialsManagement_Content";
        /// <summary>
        /// Starts with ~, so RenderPartial treats each combined name as an explicit view path
        /// instead of searching view locations; that is why each name carries the .ascx extension.
        /// </summary>
        private const string PrivateViewsPath = "~/Calvanex.MaterialsManagement/Views/Private/";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // MasterPageFile may only be assigned up to PreInit; FrameworkInitialize runs before
            // that, so the assignment is allowed here.
            MasterPageFile = MasterPage;
            InitializeCulture();
            // The template is matched by ID to a ContentPlaceHolder in the master page.
            // BuildContent only attaches the render delegate, so the content markup is produced
            // during rendering, not while controls are built.
            AddContentTemplate(ContentPlaceHolder, new CompiledTemplateBuilder(BuildContent));
            Request.ValidateInput();
        }

        private void BuildContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // Each partial writes a text/html script holding a doT template. Their ids
            // path-no-wrap, uid-no-wrap, switch-presence-in-media-store-action and
            // timestamp-no-wrap are the TemplateId values of the table columns below.
            Html.RenderPartial(PrivateViewsPath + "PathNoWrapTemplate.ascx");
            Html.RenderPartial(PrivateViewsPath + "UidNoWrapTemplate.ascx");
            Html.RenderPartial(PrivateViewsPath + "ToggleStoredActionTemplate.ascx");
            Html.RenderPartial(PrivateViewsPath + "TimestampNoWrapTemplate.ascx");

            RenderMediaStoreScripts(output);
            // These three must keep this order. The search form opens the block div, the table is
            // written inside it, and the filter script's markup closes it before its script runs
            // against both.
            RenderSearchForm(output);
            RenderMaterialsTable();
            RenderFilterScript(output);
        }

        /// <summary>
        /// Writes global functions that the row templates call through data-dot-bind, each reading
        /// the row view model from this, followed by the old-version template and the heading.
        /// request posts the row's Id. When the JSON reply has a truthy successes flag, it flips
        /// the row's IsCached observable and shows the reply's message as a success; otherwise it
        /// shows the message as an error. The table is not reloaded.
        /// </summary>
        private void RenderMediaStoreScripts(HtmlTextWriter output)
        {
            output.Write(
                "<script type=\"text/javascript\">\n" +
                "        function request(url, viewModel) {\n" +
                "            $.post(url, { id: viewModel.Id() }, function (response) {\n" +
                "                if (response.successes) {\n" +
                "                    viewModel.IsCached(!viewModel.IsCached());\n" +
                "                    $.Calvanex.showSuccess(response.message);\n" +
                "                } else {\n" +
                "                    $.Calvanex.showError(response.message);\n" +
                "                }\n" +
                "            });\n" +
                "        }\n" +
                "\n" +
                "        function addInMediaStore() {\n" +
                "            request('");
            // These URLs name the ScormCourses controller explicitly and are resolved on the
            // server before being written into JavaScript string literals.
            output.Write(Url.Action("AddInMediaStore", "ScormCourses"));
            output.Write(
                "', this);\n" +
                "        }\n" +
                "\n" +
                "        function removeFromMediaStore() {\n" +
                "            request('");
            output.Write(Url.Action("RemoveFromMediaStore", "ScormCourses"));
            output.Write(
                "', this);\n" +
                "        }\n" +
                "\n" +
                "        function removeOldVersionFromMediaStore() {\n" +
                "            if (!confirm('");
            // Old-version removal first asks for confirmation with this localized text; cancelling
            // returns before anything is posted.
            output.Write(MaterialsManagementResources.DeleteOldVersionMediaConfirm);
            output.Write(
                "'))\n" +
                "                return;\n" +
                "\n" +
                "            var self = this;\n" +
                "            $.post('");
            // Unlike the other two actions, this one posts directly rather than through request,
            // and it keeps the row as self because this no longer refers to it inside the
            // callback.
            output.Write(Url.Action("RemoveOldVersionFromMediaStore", "ScormCourses"));
            output.Write(
                "', { id: self.Id() }, function (response) {\n" +
                "                if (response.successes) {\n" +
                "                    self.IsOldVersionCached(!self.IsOldVersionCached);\n" +
                "                    $.Calvanex.showSuccess(response.message);\n" +
                "                } else {\n" +
                "                    $.Calvanex.showError(response.message);\n" +
                "                }\n" +
                "            });\n" +
                "        }\n" +
                "    </script>\n" +
                "    \n" +
                "\n" +
                "\n" +
                "    <script type=\"text/html\" id=\"delete-old-version-in-media-store-action\">\n" +
                "    \t{{? ko.utils.unwrapObservable(it.$data.Exists) && !ko.utils.unwrapObservable(it.$data.IsOldVersionCached) }}\t\n" +
                "    \t\t<a class=\"icon action icon-upload-old-version-on\" title=\"");
            // When the row Exists and IsOldVersionCached is not set, the template shows a plain
            // old-version-on icon with no link or binding. When IsOldVersionCached is set, it
            // shows a link bound to removeOldVersionFromMediaStore; otherwise it shows nothing.
            // Both icons carry the same title.
            output.Write(MaterialsManagementResources.RemoveOldVersionMediaContent);
            output.Write(
                "\"></a>\n" +
                "    \t{{?? ko.utils.unwrapObservable(it.$data.IsOldVersionCached) }}\n" +
                "    \t\t<a class=\"icon action icon-upload-old-version-off -has-dot-binding\" title=\"");
            output.Write(MaterialsManagementResources.RemoveOldVersionMediaContent);
            output.Write(
                "\" href=\"#\" data-dot-bind=\"click: removeOldVersionFromMediaStore\" data-dot-context=\"{{= it.$$contextId }}\"></a>\n" +
                "    \t{{?}}\n" +
                "    </script>\n" +
                "    \n" +
                "    <h1>");
            output.Write(MaterialsManagementResources.MediaContentFromCourseHeader);
            output.Write("</h1>\n");
        }

        /// <summary>
        /// Writes the opening block div and a search form hidden with display: none, which the
        /// filter script turns into a collapsible block. The inputs bind to
        /// filterViewModel.searchData's MaterialName, DateBegin and DateEnd. The period links call
        /// setPeriodWeek, setPeriodMonth and setPeriodYear, and the buttons call applyFilter and
        /// clearFilter. The block div is left open here.
        /// </summary>
        private void RenderSearchForm(HtmlTextWriter output)
        {
            output.Write(
                "    <div class=\"block\" >\n" +
                "        <div id=\"search-form\" style=\"display: none\">\n" +
                "            <table class=\"form-table\">\n" +
                "                <tr class=\"first\">\n" +
                "                    <th>");
            output.Write(MaterialsManagementResources.Name);
            output.Write(
                "</th>\n" +
                "                    <td>\n" +
                "                        <input id=\"material-name\" name=\"MaterialName\" type=\"text\" data-bind=\"value: searchData.MaterialName\" />\n" +
                "                    </td>\n" +
                "                </tr>\n" +
                "                <tr id=\"period\">\n" +
                "                    <th class=\"period-head\">");
            output.Write(MaterialsManagementResources.Period);
            output.Write(
                "</th>\n" +
                "                    <td class=\"date-span\">\n" +
                "                        <div class=\"set-period-menu\">\n" +
                "                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodWeek\">");
            output.Write(MaterialsManagementResources.Week);
            output.Write(
                "</a>\n" +
                "                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodMonth\">");
            output.Write(MaterialsManagementResources.Month);
            output.Write(
                "</a>\n" +
                "                            <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodYear\">");
            output.Write(MaterialsManagementResources.Year);
            output.Write(
                "</a>\n" +
                "                        </div>\n" +
                "                        <div>\n" +
                "                            <span>");
            output.Write(MaterialsManagementResources.PeriodBegin);
            // Both date inputs sit in the period row, which the filter script selects with #period
            // input to attach date pickers and the mask.
            output.Write(
                "</span>\n" +
                "                            <input type=\"text\" name=\"DateBegin\" data-bind=\"value: searchData.DateBegin\" />\n" +
                "                            <span>");
            output.Write(MaterialsManagementResources.PeriodEnd);
            output.Write(
                "</span>\n" +
                "                            <input type=\"text\" name=\"DateEnd\" data-bind=\"value: searchData.DateEnd\" />\n" +
                "                        </div>\n" +
                "                    </td>\n" +
                "                </tr>\n" +
                "                <tr class=\"last\">\n" +
                "                    <td colspan=\"2\">\n" +
                "                        <button type=\"button\" data-bind=\"click: applyFilter\">");
            output.Write(MaterialsManagementResources.Search);
            output.Write(
                "</button>\n" +
                "                        <button type=\"button\" data-bind=\"click: clearFilter\">");
            output.Write(MaterialsManagementResources.Clear);
            output.Write(
                "</button>\n" +
                "                    </td>\n" +
                "                </tr>\n" +
                "            </table>\n" +
                "        </div>\n" +
                "        ");
        }

        /// <summary>
        /// SelectUrl names only the action, so Url.Action uses the current controller. Rows are
        /// drawn by the doT engine, sorted by Name at first and paged ten at a time. Each
        /// ColumnOptions begins with the row property and a localized header. Where TemplateId is
        /// set, the cell is drawn by the script template with that id; Name has none. The single
        /// row action is the old-version template from RenderMediaStoreScripts.
        /// </summary>
        private void RenderMaterialsTable()
        {
            var options = new TableOptions
            {
                SelectUrl = Url.Action("GetMaterials"),
                BodyTemplateEngine = TemplateEngines.DoT,
                DefaultSortColumn = "Name",
                Paging = true,
                PagingDefaultSize = 10,
                Columns = new ColumnOptions[]
                {
                    new ColumnOptions("IsCached", MaterialsManagementResources.IsStored, null, true, null)
                    {
                        // Same id as the template written by ToggleStoredActionTemplate.ascx, so
                        // this cell is drawn by that template.
                        TemplateId = "switch-presence-in-media-store-action"
                    },
                    new ColumnOptions("Name", MaterialsManagementResources.Name, null, true, null),
                    new ColumnOptions("Timestamp", MaterialsManagementResources.Timestamp, null, true, null)
                    {
                        TemplateId = "timestamp-no-wrap"
                    },
                    new ColumnOptions("Path", MaterialsManagementResources.Path, null, true, null)
                    {
                        TemplateId = "path-no-wrap"
                    },
                    new ColumnOptions("UniqueId", MaterialsManagementResources.Id, null, true, null)
                    {
                        TemplateId = "uid-no-wrap"
                    }
                },
                Actions = new RowAction[]
                {
                    new TemplateAction("delete-old-version-in-media-store-action")
                }
            };

            // The filter script reaches the table through $('#materials-table').data('viewModel'),
            // so this id must match that selector.
            TableHelpers.Table(Html, options, new { id = "materials-table" });
        }

        private void RenderFilterScript(HtmlTextWriter output)
        {
            // The leading </div> closes the block div opened in RenderSearchForm, so the table
            // written between the two sits inside it.
            output.Write(
                "</div>\n" +
                "    <script type=\"text/javascript\">\n" +
                "\n" +
                "        var getTableViewModel = function () {\n" +
                "            return $('#materials-table').data('viewModel');\n" +
                "        }\n" +
                "\n" +
                "        $(function () {\n" +
                "            $(\"#search-form\").collapsibleBlock({ headerText: \"");
            output.Write(MaterialsManagementResources.CourseSearch);
            // On document ready the search form becomes a collapsible block under a localized
            // header, and its buttons get olimpbutton. Both period inputs get date pickers and a
            // mask of digits whose last two are optional, so two- or four-digit years fit. The
            // table's view model is read once as searchResultsModel for applyFilter and
            // clearFilter, while __callback looks it up again on each call and warns when
            // rowsCount is falsy.
            output.Write(
                "\" });\n" +
                "            $(\"#search-form button, #generate-schedule button\").olimpbutton();\n" +
                "            $(\"#period input\").datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n" +
                "\n" +
                "            setStartPositionForDateInputAfterFocus(\"#period input\");\n" +
                "\n" +
                "            var searchResultsModel = getTableViewModel();\n" +
                "\n" +
                "            var filterViewModel = {\n" +
                "                searchData: {\n" +
                "                    MaterialName: ko.observable(),\n" +
                "                    DateBegin: ko.observable(),\n" +
                "                    DateEnd: ko.observable(),\n" +
                "                    __callback: function () {\n" +
                "                        var viewModel = getTableViewModel();\n" +
                "                        if (!viewModel.rowsCount()) {\n" +
                "                            $.Calvanex.showWarning('");
            output.Write(PlatformShared.NoResultsFound);
            // applyFilter turns the searchData observables into plain values with ko.mapping.toJS
            // and hands them to requestData. clearFilter empties the three fields, resets the
            // activity-list combobox and requests with an empty object. Period links set both
            // dates as dd.mm.yyyy and bold the clicked link. The week starts six days back, seven
            // days counting today; month and year step back one month or year, then one more day,
            // so from day 15 the month begins on day 14 of the previous month. applyBindings
            // covers only #search-form.
            output.Write(
                "');\n" +
                "                        }\n" +
                "                    }\n" +
                "                },\n" +
                "                applyFilter: function () {\n" +
                "                    var data = ko.mapping.toJS(this.searchData);\n" +
                "                    searchResultsModel.requestData(data);\n" +
                "                },\n" +
                "                clearFilter: function () {\n" +
                "                    this.searchData.MaterialName(\"\");\n" +
                "                    this.searchData.DateBegin(\"\");\n" +
                "                    this.searchData.DateEnd(\"\");\n" +
                "                    $('#activity-list').combobox('select');\n" +
                "                    searchResultsModel.requestData({});\n" +
                "                }, setPeriod: function (dateBegin, dateEnd, elementToMark) {\n" +
                "                    this.searchData.DateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n" +
                "                    this.searchData.DateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n" +
                "                    markButton(elementToMark);\n" +
                "                },\n" +
                "                setPeriodWeek: function (item, event) {\n" +
                "                    var period = 6;\n" +
                "                    var dateBegin = new Date();\n" +
                "                    dateBegin.setDate(dateBegin.getDate() - period);\n" +
                "                    this.setPeriod(dateBegin, new Date(), event.target);\n" +
                "                },\n" +
                "                setPeriodMonth: function (item, event) {\n" +
                "                    var period = 1;\n" +
                "                    var dateBegin = new Date();\n" +
                "                    dateBegin.setMonth(dateBegin.getMonth() - period);\n" +
                "                    dateBegin.setDate(dateBegin.getDate() - 1);\n" +
                "                    this.setPeriod(dateBegin, new Date(), event.target);\n" +
                "                },\n" +
                "                setPeriodYear: function (item, event) {\n" +
                "                    var period = 1;\n" +
                "                    var dateBegin = new Date();\n" +
                "                    dateBegin.setFullYear(dateBegin.getFullYear() - period);\n" +
                "                    dateBegin.setDate(dateBegin.getDate() - 1);\n" +
                "                    this.setPeriod(dateBegin, new Date(), event.target);\n" +
                "                }\n" +
                "            };\n" +
                "\n" +
                "            var markButton = function (domElement) {\n" +
                "                $(\".set-period-button\").css(\"font-weight\", \"normal\");\n" +
                "\n" +
                "                if (domElement)\n" +
                "                    $(domElement).css(\"font-weight\", \"bold\");\n" +
                "            }\n" +
                "\n" +
                "            ko.applyBindings(filterViewModel, $('#search-form')[0]);\n" +
                "        });\n" +
                "    </script>\n");
        }
    }
}
