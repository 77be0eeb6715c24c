/*
 * Renders a course list page as a precompiled view on a master page, filling three placeholders
 * with styles, scripts and main content. The main content holds client-side row-action templates,
 * a filter form, a server-configured table whose rows come from GetCourses, and an optional
 * course-creation block, each gated by permission flags on the view model. Markup goes straight to
 * the HtmlTextWriter through render delegates, so the ids written by one method (filter-block,
 * courses-table, upload-dialog, the template ids) are the ones later scripts and table options
 * look up. A closing script binds a knockout filter model to the table and defines the create and
 * update upload dialogs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.CoursesCreator.ViewModels;
using Calvanex.Web.Controllers.Materials;
using Calvanex.I18N;
using Calvanex.UI.Helpers;

namespace Calvanex.CoursesCreator.Views.CreateCourse
{
    /// <summary>
    /// The Allow flags of IndexViewModel decide which templates, row actions and blocks are
    /// emitted; Model, Url and Html are only read inside the render delegates, at render time.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<IndexViewModel>
    {
        public IndexPage()
        {
            // Gives the page the virtual path of its view file, so relative paths and the master
            // page are resolved as if the page had been parsed from that file.
            AppRelativeVirtualPath = "~/Views/CreateCourse/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            // The base call runs first so the page framework is set up before the control tree is
            // added to it.
            base.FrameworkInitialize();
            // The tree is built here, in the first page stage, because the master page file must
            // be set before the page's PreInit stage ends.
            BuildControlTree();
            // Turns on request validation for this page; form, query and cookie values are then
            // checked when first read, not here.
            Request.ValidateInput();
        }

        private void BuildControlTree()
        {
            // Each content template added below is keyed by a placeholder id that must exist in
            // this master page, or that content has nowhere to go.
            MasterPageFile = "/Views/Shared/Courses.master";
            // Sets the thread cultures for the request, so the localized strings and the locale
            // attribute written later follow the user's culture.
            InitializeCulture();
            // The builder callbacks run later, when the master page instantiates each placeholder,
            // not during this method.
            AddContentTemplate("Calvanex_Courses_Css", new CompiledTemplateBuilder(BuildCssContent));
            AddContentTemplate("Calvanex_Courses_Js", new CompiledTemplateBuilder(BuildJsContent));
            AddContentTemplate("Calvanex_Courses_Content", new CompiledTemplateBuilder(BuildMainContent));
        }

        /// <summary>
        /// Adds one static literal; the hide-elements class keeps the filter block and the generate
        /// dialog hidden until their scripts take over.
        /// </summary>
        private void BuildCssContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl(
                "\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n"));
        }

        private void BuildJsContent(Control container)
        {
            // A render delegate replaces child controls: the placeholder writes nothing itself and
            // calls RenderJsContent with the response writer at render time.
            container.SetRenderMethodDelegate(RenderJsContent);
        }

        private void BuildMainContent(Control container)
        {
            // Same pattern for the main placeholder, so all main markup is produced by
            // RenderMainContent in one pass.
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        private void RenderJsContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // Both extension points are rendered before the modal and the init script, so anything
            // they define exists when those run.
            PlatformExtensions.RenderExtensions(Platform, "/calvanex/courses-creator/index/layout/js");
            PlatformExtensions.RenderExtensions(Platform, "/valritia-webcomponents");

            // The modal-confirm element is the delete confirmation; its attributes carry the
            // localized message, the extra message, the current UI culture and the button
            // captions.
            output.Write("<calvanex-modal-confirm\r\n        id=\"modalDeleteConfirmWrapper\"\r\n        modal-id=\"modalDeleteConfirm\"\r\n        message=\"");
            output.Write(I18N.Calvanex.Courses.ConfirmDelete);
            output.Write("\"\r\n        optional-message=\"");
            output.Write(PlatformShared.ConfirmAction);
            output.Write("\"\r\n        locale=\"");
            // Culture name such as en-US, read at render time after InitializeCulture has set it.
            output.Write(CultureInfo.CurrentUICulture.Name);
            output.Write("\"\r\n        cancel-button-title=\"");
            output.Write(PlatformShared.Back);
            output.Write("\"\r\n        confirm-button-title=\"");
            output.Write(PlatformShared.Delete);
            // The init call runs as soon as this script tag is parsed, not on document ready.
            // Whatever defines $.Calvanex.CoursesCreator.Index must therefore be written earlier,
            // which is why the extensions come first. Its arguments are positional: topics URL,
            // delete URL, Save label, Cancel label.
            output.Write("\">\n    </calvanex-modal-confirm>\n\n    <script>\n        $.Calvanex.CoursesCreator.Index.init(\n            '");
            output.Write(Url.Action("GetTopics"));
            output.Write("', '");
            output.Write(Url.Action("Delete"));
            output.Write("', '");
            output.Write(PlatformShared.Save);
            output.Write("', '");
            output.Write(PlatformShared.Cancel);
            // Closes both the init call and the script element; the four values above are the only
            // arguments passed.
            output.Write("');\n    </script>\n");
        }

        private void RenderMainContent(HtmlTextWriter output, Control container)
        {
            // The order below matters: templates are written before the table that names them, and
            // the filter block opens a block div that RenderCoursesTable closes.
            output.Write("\n    ");
            RenderActionTemplates(output);
            RenderFilterBlock(output);
            RenderCoursesTable(output);
            RenderCourseCreation(output);
            // The page script comes last, but its main part runs on document ready, after the
            // filter block and table exist.
            RenderPageScript(output);
        }

        /// <summary>
        /// Writes the hidden pieces the table and dialogs use on the client; each template id must
        /// match a TemplateAction name in CreateRowActions, or that row button has nothing to
        /// render.
        /// </summary>
        private void RenderActionTemplates(HtmlTextWriter output)
        {
            if (Model.AllowCreateCourses)
            {
                // Hidden container for the upload form, shared by createCourseDialog and
                // updateCourseDialog in the page script.
                output.Write("<div id=\"upload-dialog\" style=\"display: none\">\n            ");
                Html.RenderPartial("FromFile", new CreateCourseFromFileViewModel());
                output.Write("</div>\n    ");
            }

            // The delete template is written under the same flag that adds delete-course-action to
            // the row actions, so the two stay in step.
            if (Model.AllowRemoveCourses)
            {
                // Template bodies sit in script elements of type text/html, so the browser keeps
                // them as text; the {{= it.$$contextId }} parts are doT syntax, matching the
                // table's body template engine.
                output.Write("<script id=\"delete-course-action\" type=\"text/html\">\n" +
                             "            <a href=\"#\" class=\"icon icon-delete-active action -has-dot-binding\" title=\"");
                output.Write(I18N.Calvanex.Courses.Delete);
                output.Write("\" \n" +
                             "                data-dot-bind=\"click:  $.Calvanex.CoursesCreator.Index.deleteCourse\"\n" +
                             "                data-dot-context=\"{{= it.$$contextId }}\">\n" +
                             "            </a>\n" +
                             "        </script>\n    ");
            }

            // Download and update templates are always written but only used when
            // AllowCreateCourses adds their row actions.
            output.Write("<script type=\"text/html\" id=\"download-action\">\n" +
                         "        <a class=\"icon icon-download action -has-dot-binding\" title=\"");
            output.Write(I18N.Calvanex.Courses.DownloadActionTitle);
            output.Write("\" \n            data-dot-bind=\"attr: { href: '");
            // The link is built on the client by appending a slash and the row id to the Download
            // URL; for a Download URL of /CreateCourse/Download and row Id 42 the href becomes
            // /CreateCourse/Download/42.
            output.Write(Url.Action("Download"));
            output.Write("/' + $data.Id() }\"\n" +
                         "            data-dot-context=\"{{= it.$$contextId }}\">\n" +
                         "        </a>\n" +
                         "    </script>\n\n" +
                         "    <script type=\"text/html\" id=\"update-action\">\n" +
                         "        <a href=\"#\" class=\"icon icon-update action -has-dot-binding\" title=\"");
            // The update link calls updateCourseDialog with the row's data as this, which the page
            // script turns into the MaterialId it posts.
            output.Write(I18N.Calvanex.Courses.UpdateCourseTitle);
            output.Write("\" \n" +
                         "            data-dot-bind=\"click: updateCourseDialog.bind($data)\"\n" +
                         "            data-dot-context=\"{{= it.$$contextId }}\">\n" +
                         "        </a>\n" +
                         "    </script>\n        \n    ");

            // The generate template depends on this flag alone, while its row action also needs
            // AllowCreateCourses, so with creation off the template is written but unused.
            if (Model.AllowGenerationTableAction)
            {
                output.Write("<script type=\"text/html\" id=\"generate-action\">\n" +
                             "        <a href=\"#\" class=\"icon icon-gear action -has-dot-binding\" title=\"");
                output.Write(I18N.Calvanex.Courses.GenerateActionTitle);
                output.Write("\" \n" +
                             "            data-dot-bind=\"click: $.Calvanex.CoursesCreator.Index.openGenerator\"\n" +
                             "            data-dot-context=\"{{= it.$$contextId }}\">\n" +
                             "        </a>\n" +
                             "    </script>\n    ");
            }

            if (Model.AllowShareTableAction)
            {
                // This partial writes the share-action template used by the share row action.
                Html.RenderPartial("SwitchShareUserMaterialBranchActionTemplate", new ShareUserBranchViewModel("CreateCourse"));
            }
        }

        /// <summary>
        /// Writes the page heading, opens the outer block div, and writes the collapsible filter
        /// form; the block div is left open on purpose and closed after the table.
        /// </summary>
        private void RenderFilterBlock(HtmlTextWriter output)
        {
            output.Write("<h1>");
            output.Write(I18N.Calvanex.Courses.CoursesText);
            output.Write("</h1>\n" +
                         "    <div class=\"block\">\n" +
                         "    <div id=\"filter-block\" class=\"hide-elements\">\n" +
                         "        <table class=\"form-table\">\n" +
                         "            <tr class=\"first\">\n" +
                         "                <th>");
            output.Write(I18N.Calvanex.Courses.CourseNameOrCode);
            // Each data-bind name here refers to a member of filterViewModel in the page script;
            // renaming one side alone breaks the binding.
            output.Write("</th>\n" +
                         "                <td>\n" +
                         "                    <input style=\"width:100%\" type=\"text\" data-bind=\"value: searchData.Filter\" />\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "            <tr id=\"period\">\n" +
                         "                <th class=\"period-head\">");
            output.Write(I18N.Calvanex.Courses.Period);
            // The three period links only fill DateBegin and DateEnd; the table is not reloaded
            // until Search is clicked.
            output.Write("</th>\n" +
                         "                <td class=\"date-span\">\n" +
                         "                    <div class=\"set-period-menu\">\n" +
                         "                        <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodWeek\">");
            output.Write(I18N.Calvanex.Monitoring.Week);
            output.Write("</a>\n                        <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodMonth\">");
            output.Write(I18N.Calvanex.Monitoring.Month);
            output.Write("</a>\n                        <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodYear\">");
            output.Write(I18N.Calvanex.Monitoring.Year);
            output.Write("</a>\n" +
                         "                    </div>\n" +
                         "                    <div>\n" +
                         "                        <span>");
            output.Write(I18N.Calvanex.Monitoring.PeriodBegin);
            // The date input names follow a ScheduleModel prefix, while the filter itself is sent
            // from the knockout values, not by posting these fields.
            output.Write("</span>\n" +
                         "                        <input type=\"text\" name=\"ScheduleModel.DateBegin\" data-bind=\"value: searchData.DateBegin\" />\n" +
                         "                        <span>");
            output.Write(I18N.Calvanex.Monitoring.PeriodEnd);
            output.Write("</span>\n" +
                         "                        <input type=\"text\" name=\"ScheduleModel.DateEnd\" data-bind=\"value: searchData.DateEnd\" />\n" +
                         "                    </div>\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "            <tr class=\"last\">\n" +
                         "                <td colspan=\"2\">\n" +
                         "                    <button type=\"button\" data-bind=\"click: applyFilter\">");
            // Search sends the current filter values to the table; Clean empties them all and then
            // reloads the table.
            output.Write(I18N.Calvanex.Group.Search);
            output.Write("</button>\n                    <button type=\"button\" data-bind=\"click: clearFilter\">");
            output.Write(I18N.Calvanex.Group.Clean);
            output.Write("</button>\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "        </table>\n" +
                         "    </div>\n        ");
        }

        /// <summary>
        /// Builds the per-row buttons from the permission flags, in the order they are added; with
        /// every flag off the list is empty and rows show no actions.
        /// </summary>
        private List<RowAction> CreateRowActions()
        {
            var actions = new List<RowAction>();

            if (Model.AllowCreateCourses)
            {
                // Download and update are both tied to the creation right, as is the generate
                // action below.
                actions.Add(new TemplateAction("download-action"));
                actions.Add(new TemplateAction("update-action"));
            }

            if (Model.AllowCreateCourses && Model.AllowGenerationTableAction)
                actions.Add(new TemplateAction("generate-action"));

            // ExcludeForValritia hides only the row button. The share template partial is still
            // rendered under AllowShareTableAction alone.
            if (!Model.ExcludeForValritia && Model.AllowShareTableAction)
                actions.Add(new TemplateAction("share-action"));

            if (Model.AllowRemoveCourses)
                actions.Add(new TemplateAction("delete-course-action"));

            // A new list on each call; the caller copies it to an array for the table options.
            return actions;
        }

        private void RenderCoursesTable(HtmlTextWriter output)
        {
            // The table loads rows through GetCourses and renders its body with the doT engine,
            // matching the syntax of the action templates.
            var options = new TableOptions
            {
                BodyTemplateEngine = TemplateEngines.DoT,
                SelectUrl = Url.Action("GetCourses"),
                Columns = new[]
                {
                    new ColumnOptions("Code", I18N.Domain.Material.Code, null, true, null),
                    new ColumnOptions("Name", I18N.Domain.Material.Name, null, true, null),
                    new ColumnOptions("Category", I18N.Domain.Material.Category, null, true, null),
                    new ColumnOptions("LastUpdate", I18N.Domain.Material.UploadDateTime, null, true, null)
                },
                Actions = CreateRowActions().ToArray()
            };

            // The create button is always present in the table toolbar, only disabled without the
            // creation right; its first argument is the name of the global createCourseDialog
            // function in the page script.
            options.TableActions = new TableAction[]
            {
                new CustomTableAction("createCourseDialog", null, I18N.Calvanex.Courses.CreateCourseText, null)
                {
                    Disabled = !Model.AllowCreateCourses
                }
            };

            // The courses-table id is what the page script uses to fetch the table's client view
            // model for filtering and reloading.
            Html.Table(options, new { id = "courses-table" });
            // Closes the block div opened in RenderFilterBlock.
            output.Write("</div>\n    \n    ");
        }

        private void RenderCourseCreation(HtmlTextWriter output)
        {
            // Without the creation right this section writes nothing at all, not even an empty
            // heading.
            if (!Model.AllowCreateCourses)
                return;

            output.Write("<h1>");
            output.Write(I18N.Calvanex.Courses.CourseCreationTitle);
            // Heading and a link to the external course editor, followed by the ticket templates
            // and generator dialog.
            output.Write("</h1>\n" +
                         "        <div class=\"block\">\n" +
                         "            <a href=\"https://vendor.example/software/editor/\">");
            output.Write(I18N.Calvanex.Courses.CalvanexEditorName);
            output.Write("</a>\n        </div>\n\n        ");
            Html.RenderPartial("CreateTicketsTemplates");
            // The generator dialog starts hidden through the hide-elements style written in the
            // css placeholder.
            output.Write("<div id=\"generate-dialog\" class=\"hide-elements\">\n            ");
            Html.RenderPartial("CreateTickets", new CreateTicketsViewModel());
            output.Write("</div>\n        ");
            // Writes the start-up script for the topics-distribution table used inside the
            // generator dialog.
            Html.TableInitializationScript("topics-distribution");
        }

        /// <summary>
        /// Writes one script element: a document-ready part that sets up the filter block, and two
        /// global functions for the upload dialogs, which must stay global because the table and
        /// templates call them by name.
        /// </summary>
        private void RenderPageScript(HtmlTextWriter output)
        {
            output.Write("<script type=\"text/javascript\">\n" +
                         "        $(function () {\n" +
                         "            $('#filter-block button').olimpbutton();\n" +
                         "            $(\"#filter-block\").collapsibleBlock({ headerText: \"");
            output.Write(I18N.Calvanex.Courses.FilterParams);
            // tableModel is read once on ready; it relies on the table having stored its view
            // model under viewModel on #courses-table.
            output.Write("\", initialyExpanded: false });\n\n" +
                         "            var tableModel = $('#courses-table').data('viewModel');\n\n" +
                         "            var markButton = function (domElement) {\n" +
                         "                $(\".set-period-button\").css(\"font-weight\", \"normal\");\n\n" +
                         "                if (domElement)\n" +
                         "                    $(domElement).css(\"font-weight\", \"bold\");\n" +
                         "            }\n\n" +
                         "            $(\"#period input\").datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n\n" +
                         "            setStartPositionForDateInputAfterFocus(\"#period input\");\n\n" +
                         "            var filterViewModel = {\n" +
                         "                searchData: {\n" +
                         "                    Filter: ko.observable(''),\n" +
                         "                    DateBegin: ko.observable(),\n" +
                         "                    DateEnd: ko.observable(),\n" +
                         "                    __callback: function () {\n" +
                         "                        $.Calvanex.closeWarnings();\n" +
                         "                        if (!tableModel.rowsCount()) {\n" +
                         "                            $.Calvanex.showWarning('");
            output.Write(PlatformShared.NoResultsFound);
            // The callback clears earlier warnings and shows a no-results warning when the table
            // reports zero rows after a request.
            output.Write("');\n" +
                         "                        }\n" +
                         "                    }\n" +
                         "                },\n\n" +
                         "                applyFilter: function () {\n" +
                         "                    tableModel.requestData(ko.mapping.toJS(this.searchData));\n" +
                         "                },\n\n" +
                         "                clearFilter: function () {\n" +
                         "                    this.searchData.Filter(\"\");\n" +
                         "                    this.searchData.DateBegin(\"\");\n" +
                         "                    this.searchData.DateEnd(\"\");\n" +
                         "                    tableModel.requestData(ko.mapping.toJS(this.searchData));\n" +
                         "                },\n\n" +
                         "                setPeriod: function (dateBegin, dateEnd, elementToMark) {\n" +
                         "                    this.searchData.DateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n" +
                         "                    this.searchData.DateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n" +
                         "                    markButton(elementToMark);\n" +
                         "                },\n\n" +
                         "                setPeriodWeek: function (item, event) {\n" +
                         "                    var period = 6;\n" +
                         "                    var dateBegin = new Date();\n" +
                         "                    dateBegin.setDate(dateBegin.getDate() - period);\n" +
                         "                    this.setPeriod(dateBegin, new Date(), event.target);\n" +
                         "                },\n\n" +
                         "                setPeriodMonth: function (item, event) {\n" +
                         "                    var period = 1;\n" +
                         "                    var dateBegin = new Date();\n" +
                         "                    dateBegin.setMonth(dateBegin.getMonth() - period);\n" +
                         "                    dateBegin.setDate(dateBegin.getDate() + 1);\n" +
                         "                    this.setPeriod(dateBegin, new Date(), event.target);\n" +
                         "                },\n\n" +
                         "                setPeriodYear: function (item, event) {\n" +
                         "                    var period = 1;\n" +
                         "                    var dateBegin = new Date();\n" +
                         "                    dateBegin.setFullYear(dateBegin.getFullYear() - period);\n" +
                         "                    dateBegin.setDate(dateBegin.getDate() + 1);\n" +
                         "                    this.setPeriod(dateBegin, new Date(), event.target);\n" +
                         "                }\n" +
                         "            }\n\n" +
                         "            filterViewModel.searchData.DateBegin.subscribe(function () {\n" +
                         "                markButton(null);\n" +
                         "            });\n\n" +
                         "            filterViewModel.searchData.DateEnd.subscribe(function () {\n" +
                         "                markButton(null);\n" +
                         "            });\n\n" +
                         "            ko.applyBindings(filterViewModel, $('#filter-block')[0]);\n\n" +
                         "        });\n\n" +
                         "        function createCourseDialog() {\n" +
                         "            var dialog = $('#upload-dialog');\n" +
                         "            dialog.data(\"includeClearOption\", false);\n" +
                         "            $('#category-filter-id').show();\n\n" +
                         "            dialog.olimpdialog({\n" +
                         "                onClose: function (event) {\n" +
                         "                    dialog.find('#Course').val('');\n" +
                         "                    dialog.find('#category-name').val('');\n" +
                         "                    $('#upload-save-button').prop(\"disabled\", false).removeClass('ui-state-disabled');\n" +
                         "                },\n" +
                         "                title: '");
            output.Write(I18N.Calvanex.Courses.CreateCourseText);
            // Week takes today minus 6 days, so on day 10 the period runs from day 4 to day 10,
            // seven days counted inclusively. Month and year go back one month or one year and
            // then forward one day, so from the 15th the month period starts on the 16th of the
            // month before. setPeriod sets both dates before markButton: the date subscriptions
            // clear the bold mark, so marking first would be undone at once.
            output.Write("',\n" +
                         "                autoOpen: false,\n" +
                         "                draggable: false,\n" +
                         "                resizable: false,\n" +
                         "                modal: true,\n" +
                         "                width: 600,\n" +
                         "                buttons: {\n" +
                         "                    '");
            // The same upload dialog is set up again on every call, so create and update each
            // apply their own title, buttons and includeClearOption value.
            output.Write(PlatformShared.Save);
            output.Write("': {\n                        text: '");
            output.Write(PlatformShared.Save);
            // The Save button is disabled while the request runs and enabled again in both the
            // success and the failure branch, which stops double submits.
            output.Write("',\n" +
                         "                        id: 'upload-save-button',\n" +
                         "                        click: function() {\n\n" +
                         "                            var formData = new FormData();\n" +
                         "                            $('#upload-save-button').prop(\"disabled\", true).addClass('ui-state-disabled');\n\n" +
                         "                            formData.append('Course', dialog.find('#Course').prop('files')[0]);\n" +
                         "                            formData.append('CategoryName', dialog.find('#category-name').val());\n\n" +
                         "                            jQuery.ajax({\n" +
                         "                                url: '");
            output.Write(Url.Action("FromFile"));
            // contentType false and processData false let jQuery send the FormData as multipart
            // with the file, not as an encoded string.
            output.Write("',\n" +
                         "                                data: formData,\n" +
                         "                                contentType: false,\n" +
                         "                                processData: false,\n" +
                         "                                method: 'POST',\n" +
                         "                                type: 'POST',\n" +
                         "                                success: function (response) {\n" +
                         "                                    if (response.Success) {\n" +
                         "                                        $('#courses-table').data('viewModel').reload();\n" +
                         "                                        dialog.find('#Course').val('');\n" +
                         "                                        dialog.find('#category-name').val('');\n" +
                         "                                        $('#upload-save-button').prop(\"disabled\", false).removeClass('ui-state-disabled');\n" +
                         "                                        dialog.olimpdialog('close');\n" +
                         "                                        $.Calvanex.showNewSuccess(response.status.message);\n" +
                         "                                    } else {\n" +
                         "                                        $('#upload-save-button').prop(\"disabled\", false).removeClass('ui-state-disabled');\n" +
                         "                                        $.Calvanex.showNewError(response.status.errorMessage);\n" +
                         "                                    }\n" +
                         "                                }\n" +
                         "                            });\n" +
                         "                        }\n" +
                         "                    },\n" +
                         "                    '");
            output.Write(PlatformShared.Cancel);
            // On success the table is reloaded and the form cleared before the dialog closes; the
            // message shown comes from response.status, while a failure shows
            // response.status.errorMessage.
            output.Write("': function () {\n" +
                         "                        $(this).olimpdialog('close');\n" +
                         "                    }\n" +
                         "                }\n" +
                         "            });\n\n" +
                         "            dialog.olimpdialog('open');\n" +
                         "        }\n\n" +
                         "        function updateCourseDialog(data) {\n" +
                         "            var dialog = $('#upload-dialog');\n" +
                         "            dialog.data(\"includeClearOption\", true);\n" +
                         "            dialog.find('#category-name').val('');\n\n" +
                         "            dialog.olimpdialog({\n" +
                         "                title: '");
            output.Write(I18N.Calvanex.Courses.UpdateCourseText);
            // Unlike create, update leaves category-filter-id as it is, has no onClose handler,
            // and enables includeClearOption.
            output.Write("',\n" +
                         "                autoOpen: false,\n" +
                         "                draggable: false,\n" +
                         "                resizable: false,\n" +
                         "                modal: true,\n" +
                         "                width: 600,\n" +
                         "                buttons: {\n" +
                         "                    '");
            output.Write(PlatformShared.Save);
            output.Write("': {\n                        text: '");
            output.Write(PlatformShared.Save);
            // The update posts the chosen file, the category, and MaterialId from the row's
            // UniqueId, taken from the data bound by the update template.
            output.Write("',\n" +
                         "                        id: 'update-save-button',\n" +
                         "                        click: function () {\n" +
                         "                            var formData = new FormData(),\n" +
                         "                                $updateSaveBtn = $('#update-save-button');\n\n" +
                         "                            $updateSaveBtn.prop(\"disabled\", true).addClass('ui-state-disabled');\n" +
                         "                            formData.append('Course', dialog.find('#Course').prop('files')[0]);\n" +
                         "                            formData.append('MaterialId', data.UniqueId());\n" +
                         "                            formData.append('CategoryName', dialog.find('#category-name').val());\n\n" +
                         "                            jQuery.ajax({\n" +
                         "                                url: '");
            output.Write(Url.Action("Update"));
            // The success message is a fixed localized string, while a failure shows
            // response.Message, a different field from the one the create dialog reads.
            output.Write("',\n" +
                         "                                data: formData,\n" +
                         "                                contentType: false,\n" +
                         "                                processData: false,\n" +
                         "                                method: 'POST',\n" +
                         "                                type: 'POST',\n" +
                         "                                success: function (response) {\n" +
                         "                                    if (response.Success) {\n" +
                         "                                        $('#courses-table').data('viewModel').reload();\n" +
                         "                                        dialog.find('#Course').val('');\n" +
                         "                                        $updateSaveBtn.prop(\"disabled\", false).removeClass('ui-state-disabled');\n" +
                         "                                        dialog.olimpdialog('close');\n" +
                         "                                        $.Calvanex.showNewSuccess('");
            output.Write(I18N.Calvanex.Courses.CourseUpdatedSuccessfully);
            output.Write("');\n" +
                         "                                    } else {\n" +
                         "                                        $updateSaveBtn.prop(\"disabled\", false).removeClass('ui-state-disabled');\n" +
                         "                                        $.Calvanex.showNewError(response.Message);\n" +
                         "                                    }\n" +
                         "                                }\n" +
                         "                            });\n" +
                         "                        }\n" +
                         "                    },\n" +
                         "                    '");
            output.Write(PlatformShared.Cancel);
            // Cancel clears the file input before closing, so a file picked for one course is not
            // sent when another course is updated.
            output.Write("': function () {\n" +
                         "                        dialog.find('#Course').val('');\n" +
                         "                        $(this).olimpdialog('close');\n" +
                         "                    }\n" +
                         "                }\n" +
                         "            });\n\n" +
                         "            dialog.olimpdialog('open');\n" +
                         "        }\n" +
                         "    </script>\n");
        }
    }
}
