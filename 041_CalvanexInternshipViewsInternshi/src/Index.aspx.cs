/*
 * Renders the internship list page inside the Register master page by filling three content
 * placeholders with a script block, a style block and the main content. FrameworkInitialize builds
 * the control tree, and the template builders attach RenderScripts and RenderContent as render
 * delegates. At render time those write markup and JavaScript straight to the output, mixing in
 * model data, action URLs and localized strings. The emitted script keeps the filter in the URL
 * hash and a cookie, passes it to the table's view model and then loads the table. Static fields
 * hold state shared by every instance: the file dependency list, computed once, and the
 * AutoHandlers value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Calvanex.Core.Mvc;
using Calvanex.Internship.Models;
using Calvanex.UI.Helpers;
using BriefingUI = Calvanex.I18N.Briefing.UI;
using InternshipStrings = Calvanex.Internship.I18N.Internship;

namespace Calvanex.Internship.Views.Internship
{
    /// <summary>
    /// Session state is required, so requests for this page get a session.
    /// </summary>
    public class IndexPage : CalvanexViewPage<GetInternshipsViewModel>, IRequiresSessionState, IHttpHandler
    {
        /// <summary>
        /// Guards the one-time setup in the constructor so the dependency list is built only on the
        /// first construction.
        /// </summary>
        private static bool initialized;
        private static object stringResource;
        /// <summary>
        /// Set once in the constructor and passed to AddWrappedFileDependencies on every
        /// FrameworkInitialize call.
        /// </summary>
        private static object fileDependencies;
        /// <summary>
        /// Static, so a value set through AutoHandlers on one instance is seen by all instances.
        /// </summary>
        private static int autoHandlers;

        public IndexPage()
        {
            // The constructor sets the virtual path on each instance, but the static dependency
            // list is built only once.
            AppRelativeVirtualPath = "~/Views/Internship/Index.aspx";
            if (!initialized)
            {
                // Lists the master page and this view, so a change to either file counts as a
                // change this page depends on.
                fileDependencies = GetWrappedFileDependencies(new[]
                {
                    "/Views/Shared/Register.master",
                    "~/Views/Internship/Index.aspx"
                });
                initialized = true;
            }
        }

        [Obsolete]
        protected override int AutoHandlers
        {
            // Reads and writes the shared static field instead of per-instance state.
            get { return autoHandlers; }
            set { autoHandlers = value; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected DefaultProfile Profile
        {
            // A direct cast, so this throws InvalidCastException if the context's profile is not a
            // DefaultProfile.
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Each placeholder name must match a ContentPlaceHolder in Register.master. The builders
        /// are called with the container control later, so nothing from the model is touched here.
        /// </summary>
        private void BuildControlTree(IndexPage page)
        {
            Title = string.Empty;
            // Must be set before the page's PreInit ends; building the tree from
            // FrameworkInitialize satisfies that.
            MasterPageFile = "/Views/Shared/Register.master";
            InitializeCulture();

            IParserAccessor parser = page;
            AddContentTemplate("Calvanex_Register_Js", new CompiledTemplateBuilder(BuildScriptsControl));
            parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
            AddContentTemplate("Calvanex_Register_Css", new CompiledTemplateBuilder(BuildStylesControl));
            parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
            AddContentTemplate("Calvanex_Register_Content", new CompiledTemplateBuilder(BuildContentControl));
            parser.AddParsedSubObject(new LiteralControl(" "));
        }

        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t");
            // Turns on client validation for this view context, so validation attributes can be
            // emitted by form helpers that render after this point.
            Html.EnableClientValidation();
            output.Write("<script type=\"text/javascript\" src=\"");
            output.Write(Url.Content("~/Scripts/jquery.validate.daterange.js"));
            // handleAddInternship and handleGetInternshipsLog are looked up by name through the
            // CustomTableAction entries in RenderContent, so a rename must be made in both places.
            output.Write("\"></script>\n\t<script type=\"text/javascript\">\n\t\t$.validator.setDefaults({ ignore: [] });\n\n\t\tfunction handleAddInternship(o) {\n            $(\"#new-internship-instructors\").multiselect(\"clear\");\n\t\t\t$('#new-dialog').olimpdialog('open');\n\t\t};\n\n\t\tfunction handleGetInternshipsLog(o) {\n\t\t\tvar guid = \"");
            // The GUID is made once per page render, so every click of the log action reuses the
            // same form id; this works because the temporary form is removed right after it is
            // submitted.
            output.Write(Guid.NewGuid());
            // The log request is sent by posting a throwaway form instead of using AJAX, so the
            // browser handles the response itself. The hidden inputs copy whatever the table view
            // model's requestData returns.
            output.Write("\";\n\t\t\tvar form = $(\"<form>\").attr(\"id\", guid).attr(\"action\", '");
            output.Write(Url.Action("GetInternshipsLog"));
            // Before each add, the validator data is dropped and the form is parsed again, because
            // field attributes change at runtime. The isFormPostInProgress flag ignores repeat
            // clicks until the post succeeds. It is cleared only in the success callback, so a
            // failed post leaves it set.
            output.Write("').attr(\"method\", \"post\");\n\t\t\t$.each($(\"#internships-table\").data('viewModel').requestData(), function (name, value) {\n\t\t\t\tform.append($(\"<input type='hidden'>\").attr(\"name\", name).val(value));\n\t\t\t});\n\t\t\tform.appendTo('body').submit();\n\t\t\t$(\"form#\" + guid).remove();\n\t\t}\n\n\t\tfunction resetInternshipDialog(dialog) {\n\t\t\tvar forms = dialog.find('form');\n\t\t\tforms.find('.input-date').datepicker('setDate', null);\n\t\t\tforms.find('.field-validation-error').empty();\n            forms.find(':hidden.clear-on-reset-hidden').val(null);\n            forms.find('#new-internship-profession').combobox(\"destroy\");\n            forms.each(function (i, form) {\n                $(form).validate().resetForm();\n                form.reset();\n            });\n\t\t};\n\n\t\t$(function () {\n\t\t\tinitNewDialogControls(\n\t\t\t\t$('#new-dialog').olimpdialog({\n\t\t\t\t\ttitle: 'Новая стажировка',\n\t\t\t\t\tautoOpen: false,\n\t\t\t\t\tmodal: true,\n\t\t\t\t\twidth: 600,\n\t\t\t\t\tdraggable: false,\n\t\t\t\t\tbuttons: {\n\t\t\t\t\t\t'Добавить': function () {\n\t\t\t\t\t\t\tvar self = $(this),\n\t\t\t\t\t\t\t\tform = self.find('form');\n\n\t\t\t\t\t\t\t// Обновляем параметры валидации, так как атрибуты менялись динамически\n\t\t\t\t\t\t\tform.removeData(\"validator\");\n\t\t\t\t\t\t\tform.removeData(\"unobtrusiveValidation\");\n\t\t\t\t\t\t\t$.validator.unobtrusive.parse(form);\n\n\t\t\t\t\t\t\tif (!form.valid() || form.data('isFormPostInProgress')) return;\n\n\t\t\t\t\t\t\tform.data('isFormPostInProgress', true)\n\t\t\t\t\t\t\t$.post(form.attr('action'), form.serialize(), function () {\n\t\t\t\t\t\t\t\tform.removeData('isFormPostInProgress');\n\t\t\t\t\t\t\t\tresetInternshipDialog(self);\n\t\t\t\t\t\t\t\tself.olimpdialog('close');\n\t\t\t\t\t\t\t\t$.Calvanex.showSuccess('");
            output.Write(InternshipStrings.AddingSucceeded);
            // After a successful add, the dialog is reset and closed and the table view model is
            // reloaded so the new row appears.
            output.Write("');\n\t\t\t\t\t\t\t\t$(\"#internships-table\").data('viewModel').reload();\n\t\t\t\t\t\t\t});\n\t\t\t\t\t\t},\n                        'Отмена': function () {\n\t\t\t\t\t\t\t$(this).olimpdialog('close');\n\t\t\t\t\t\t\tresetInternshipDialog($(this));\n\t\t\t\t\t\t}\n\t\t\t\t\t}\n\t\t\t\t})\n\t\t\t);\n\n\t\t\t$('#edit-dialog').bind('beforeSubmit', function (ev, data) {\n\t\t\t\tvar form = $(this).find('form');\n\t\t\t\t// Обновляем параметры валидации, так как атрибуты менялись динамически\n\t\t\t\tform.removeData(\"validator\");\n\t\t\t\tform.removeData(\"unobtrusiveValidation\");\n\t\t\t\t$.validator.unobtrusive.parse(form);\n\t\t\t\treturn form.valid();\n\t\t\t});\n\t\t\t$('#edit-dialog').bind('afterSubmit', function (ev, data) {\n\t\t\t\t$.Calvanex.showSuccess('");
            output.Write(InternshipStrings.UpdateSucceeded);
            // The edit dialog's beforeSubmit handler returns the validity of its re-parsed form,
            // and afterApply rewires that dialog's controls each time the dialog's content is
            // applied. The doT template shows the success icon only when Finished() is truthy and
            // equals true; otherwise it shows the fail icon. RenderContent's Finished column uses
            // this template by its id.
            output.Write("');\n\t\t\t});\n\t\t\t$('#edit-dialog').bind('afterApply', function (ev) {\n\t\t\t\tinitEditDialogControls($(this));\n\t\t\t});\n\t\t});\n    </script>\n\t<script id=\"internship-finished-template\"\ttype=\"text/html\">\n\t\t{{ var finished = it.$data.Finished(); }}\n\t\t\n\t\t{{? finished && finished == true }}\n\t\t\t<div class=\"icon icon-success\"></div>\n\t\t{{??}}\n\t\t\t<div class=\"icon icon-fail\"></div>\n\t\t{{?}}\t\n\t</script>\n");
        }

        private void BuildScriptsControl(Control control)
        {
            // The placeholder's content comes from RenderScripts when the control renders, not
            // from child controls.
            control.SetRenderMethodDelegate(RenderScripts);
        }

        private void BuildStylesControl(Control control)
        {
            // The styles are static, so they are added as one literal child control instead of a
            // render delegate.
            IParserAccessor parser = control;
            parser.AddParsedSubObject(new LiteralControl("\n\t<style type=\"text/css\">\n\t\tform .form-table tr th\n\t\t{\n\t\t\tmin-width: 155px;\n\t\t\twhite-space: normal;\n\t\t}\n\n\t\t.form-table td .calvanex-combobox td, .form-table td .calvanex-combobox th\n\t\t{\n\t\t\tborder: none;\n\t\t\tpadding: 0;\n\t\t}\n\t</style>\n"));
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            // Inputs in the filter form bind to filterData fields of the view model created by the
            // script at the end of this method, and the whole table sits under the expanded flag.
            output.Write("\n\t<div id=\"filter-block\">\n\t\t<h1>Фильтр (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\t\n\t\t<div class=\"block\">\t\n\t\t\t<table class=\"form-table\" data-bind=\"visible: expanded\">\n\t\t\t\t<tr class=\"first\">\n\t\t\t\t\t<th>Дата начала стажировки</th>\n\t\t\t\t\t<td class=\"date-span\">\n\t\t\t\t\t\t<span>с</span> \n\t\t\t\t\t\t<input id=\"dateBegin\" type=\"text\" data-bind=\"value: filterData.DateStart\" /> \n\t\t\t\t\t\t<span>по</span>\n\t\t\t\t\t\t<input id=\"dateEnd\" type=\"text\" data-bind=\"value: filterData.DateEnd\" /> \n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t\t<tr>\n\t\t\t\t\t<th>Работник</th>\n\t\t\t\t\t<td>\n\t\t\t\t\t\t<input type=\"text\" data-bind=\"value: filterData.FullName\" /> \n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t\t<tr>\n\t\t\t\t\t<th>Профессия</th>\n\t\t\t\t\t<td>\n\t\t\t\t\t\t");
            // The empty option means any profession, and its value flows into
            // filterData.Profession.
            output.Write(Html.DropDownListFor(
                m => m.Profession,
                Model.AllProfessions,
                "Все",
                new Dictionary<string, object> { { "data-bind", "value: filterData.Profession" } }));
            output.Write("\t\t\t\t\t\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n                <tr>\n                    <th>Подразделение</th>\n                    <td>\n                        ");
            // The subdivision list has no data-bind. It is a multi-select whose id the closing
            // script uses to build a multiselect widget, and its values are read directly from the
            // list when the filter is serialized.
            output.Write(Html.DropDownListFor(
                m => m.SubdivisionId,
                Model.AllSubdivisions,
                new Dictionary<string, object>
                {
                    { "multiple", "true" },
                    { "id", "subdivison-filter-list" }
                }));
            output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>Смена</th>\n                    <td>\n                        ");
            // The empty option is offered only when Model.IsGlobal is true. A non-global user
            // therefore always has a concrete shift selected, and the default value written below
            // matches that.
            output.Write(Html.DropDownListFor(
                m => m.WorkShiftId,
                Model.AllWorkShifts,
                Model.IsGlobal ? "Все" : null,
                new Dictionary<string, object> { { "data-bind", "value: filterData.WorkShiftId" } }));
            output.Write("\n                    </td>\n                </tr>\n\t\t\t\t<tr>\n\t\t\t\t\t<th>Только активные</th>\n\t\t\t\t\t<td class=\"checkbox\">\n\t\t\t\t\t\t");
            // Bound with checked, so the observable holds a boolean. That boolean is what the hash
            // stores as true or false.
            output.Write(Html.CheckBoxFor(
                m => m.OnlyActive,
                new Dictionary<string, object> { { "data-bind", "checked: filterData.OnlyActive" } }));
            output.Write("\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t\t<tr class=\"last\">\n\t\t\t\t\t<td colspan=\"2\">\n\t\t\t\t\t\t<button type=\"button\" data-bind=\"click: submitFilterData\">Показать</button>\n\t\t\t\t\t\t<button type=\"button\" data-bind=\"click: resetFilterData\">Сбросить</button>\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t</table>\t\t\n\t\t</div>\t\t\n\t</div>\t\t\n\t<div class=\"header-block\">\n\t\t<h1>");
            output.Write(InternshipStrings.Internships);
            output.Write("</h1>\n\t\t<a href=\"#\" id=\"download-internships-csv\">");
            output.Write(BriefingUI.DownloadCSV);
            output.Write("</a>\n\t</div>\n\t<div id=\"new-dialog\">\t\n\t\t");
            // Both partials get fresh, empty view data, so the dialogs start as blank forms; the
            // edit dialog is filled on the client when a row is edited.
            Html.RenderPartial("New", new ViewDataDictionary<NewInternshipViewModel>());
            output.Write("</div>\t\n\t<div id=\"edit-dialog\">\t\n\t\t");
            Html.RenderPartial("Edit", new ViewDataDictionary<EditInternshipViewModel>());
            output.Write("</div>\t\n\t<div class=\"block\">\t\n\t\t");

            // The table fetches rows from GetInternships and sorts by StartDate by default. Its
            // ManualLoad setting fits the closing script, which calls load only after the filter
            // has been pushed to the table model.
            var tableOptions = new TableOptions
            {
                SelectUrl = Url.Action("GetInternships"),
                BodyTemplateEngine = TemplateEngines.DoT,
                DefaultSortColumn = "StartDate",
                ManualLoad = true,
                Columns = new[]
                {
                    new ColumnOptions("StartDate", InternshipStrings.StartDate, null, true),
                    new ColumnOptions("EndDate", InternshipStrings.EndDate, null, true),
                    new ColumnOptions("ShiftCount", InternshipStrings.ShiftCount, null, true),
                    new ColumnOptions("ExamPlannedDate", InternshipStrings.ExamPlannedDate, null, true),
                    new ColumnOptions("Profession", InternshipStrings.Profession, null, true),
                    new ColumnOptions("Worker", InternshipStrings.Worker, null, true),
                    new ColumnOptions("Mentor", InternshipStrings.Mentor, null, true),
                    new ColumnOptions("ResponsibleInstructors", InternshipStrings.ResponsibleInstructors, null, false),
                    new ColumnOptions("Finished", InternshipStrings.Finished, null, true)
                    {
                        TemplateId = "internship-finished-template"
                    }
                },
                Actions = new RowAction[]
                {
                    new EditAction(
                        "edit-dialog",
                        new DialogOptions { Title = InternshipStrings.Edit, Width = "600px" },
                        new { title = InternshipStrings.Edit }),
                    new DeleteAction(Url.Action("Delete"), InternshipStrings.Confirm, (string)null, null)
                    {
                        OnDeleted = string.Format("function() {{ $.Calvanex.showSuccess('{0}') }}", InternshipStrings.DeletionSucceeded)
                    }
                },
                TableActions = new TableAction[]
                {
                    new CustomTableAction("handleAddInternship", null, "Добавить", new { }),
                    new CustomTableAction("handleGetInternshipsLog", null, "Журнал стажировок", new { @class = "right" })
                }
            };
            // The id becomes the table's element id, which the scripts use to find its Knockout
            // view model through data('viewModel') and ko.dataFor.
            TableHelpers.Table(Html, tableOptions, new { id = "internships-table" });

            output.Write("</div>\n\t<script type=\"text/javascript\">\n\t\t");
            // The default window runs from one month before today to one month after it. AddMonths
            // clamps to the month's length, so from day 31 the start can fall on day 30 and the
            // end then keeps day 30.
            DateTime dateStart = DateTime.Today.AddMonths(-1);
            DateTime dateEnd = dateStart.AddMonths(2);
            // An empty workShift matches the empty option that global users get; otherwise the
            // model's shift id is preselected.
            string workShift = Model.IsGlobal ? string.Empty : Model.WorkShiftId.ToString();
            // addDateTimeAndSortDataToRequest copies the table's current sort into the request and
            // duplicates the two dates under the String names. The CSV handler's downloadCsvRun
            // flag and disabled attribute stop overlapping downloads, and the complete callback
            // clears them whether the request succeeds or fails.
            output.Write("\n\n        function addDateTimeAndSortDataToRequest(data) {\n            var vm = ko.dataFor($(\"#internships-table\")[0]);\n            data.SortColumn = vm.sorting().name;\n\t\t\tdata.SortAsc = vm.sorting().asc;\n\t\t\tdata.DateStartString = data.DateStart;\n\t\t\tdata.DateEndString = data.DateEnd;\n            return data;\n        }\n\t\t$(function () {\n            var downloadCsvRun = false;\n\n            $(\"#download-internships-csv\").off().on(\"click\", function () {\n                if (downloadCsvRun)\n                    return;\n\n                downloadCsvRun = true;\n                $.Calvanex.showLoader();\n                var $self = $(this);\n                $self.attr('disabled', true);\n                var viewModel = ko.dataFor($(\"#filter-block\")[0]);\n                $.ajax({\n                    type: 'GET',\n\t\t\t\t\turl: '");
            output.Write(Url.Action("DownloadInternshipsCSV"));
            // The query string is built from the filter view model's current values, not the
            // table's last request, so unsubmitted edits in the filter form are included in the
            // CSV.
            output.Write("?'\n\t\t\t\t\t\t+ convertToRequestFormData(addDateTimeAndSortDataToRequest(ko.toJS(viewModel.filterData))),\n\t\t\t\t\tcontentType: \"text/csv; charset=utf-8\",\n\t\t\t\t\tsuccess: function (data) {\n                        downloadCSV(data, 'briefing-internships.csv');\n\t\t\t\t\t},\n\t\t\t\t\tcomplete: function () {\n\t\t\t\t\t\t$.Calvanex.hideLoader();\n\t\t\t\t\t\t$self.removeAttr(\"disabled\");\n\t\t\t\t\t\tdownloadCsvRun = false;\n\t\t\t\t\t}\n\t\t\t\t});\n\t\t\t});\n\n            var subdivisonFilterList = $('#subdivison-filter-list');\n            subdivisonFilterList.multiselect({\n                separator: '");
            output.Write(Model.ListSeparator);
            // The same list separator is used by the multiselect widget and for joining and
            // splitting the subdivision values, so saved lists and widget values share one format.
            output.Write("',\n                createOnEnter: false,\n                selectWithFilter: true\n            });\n            var subdivisonFilterMultiselect = subdivisonFilterList.data('multiselect');\n\n\t\t\tvar block = $('#filter-block'),\n\t\t\ttableModel = $('#internships-table').data('viewModel'),\n            separator = '");
            output.Write(Model.ListSeparator);
            // The observables start with the default window and shift. deserializeFilterData may
            // overwrite them from the URL hash before the bindings are applied.
            output.Write("',\n\t\t\tviewModel = {\n\t\t\t\tfilterData: {\n\t\t\t\t\tDateStart: ko.observable('");
            output.Write(dateStart.ToShortDateString());
            output.Write("'),\n\t\t\t\t\tDateEnd: ko.observable('");
            output.Write(dateEnd.ToShortDateString());
            output.Write("'),\n\t\t\t\t\tFullName: ko.observable(),\n\t\t\t\t\tProfession: ko.observable(),\n\t\t\t\t\tOnlyActive: ko.observable(false),\n                    SubdivisionsList: '',\n                    WorkShiftId: ko.observable('");
            output.Write(workShift);
            // The hash holds seven comma-joined values in a fixed order: start date, end date,
            // name, profession, active flag, subdivisions and shift. serializeFilterData and
            // deserializeFilterData must keep that order in step. Serializing also stores the
            // widget's current selection into SubdivisionsList, inside the array literal. With an
            // empty hash, only a non-empty subdivisions cookie is applied. Otherwise the leading
            // hash sign is cut off, the active flag is parsed case-insensitively, and a non-empty
            // cookie overrides the hash's subdivision list.
            output.Write("')\n\t\t\t\t},\n\t\t\t\tserializeFilterData: function () {\n                    var subdivisionFilterData = this.filterData.SubdivisionsList;\n                    if (subdivisonFilterList.length > 0)\n                        subdivisionFilterData = subdivisonFilterList.val() ? subdivisonFilterList.val().join(separator) : '';\n\n\t\t\t\t\treturn [this.filterData.DateStart(),\n\t\t\t\t\t\t\tthis.filterData.DateEnd(),\n\t\t\t\t\t\t\tthis.filterData.FullName(),\n\t\t\t\t\t\t\tthis.filterData.Profession(),\n\t\t\t\t\t\t\tthis.filterData.OnlyActive(),\n\t\t\t\t\t\t\tthis.filterData.SubdivisionsList = subdivisionFilterData,\n\t\t\t\t\t\t\tthis.filterData.WorkShiftId()].join(',')\n\t\t\t\t},\n\t\t\t\tdeserializeFilterData: function (hash) {\n                    var subdivisionsCookie = $.Calvanex.getCookie('subdivisionsList');\n\n\t\t\t\t\tif (!hash) {\n                        if (subdivisionsCookie !== \"\") {\n                            this.filterData.SubdivisionsList = subdivisionsCookie;\n                            this.updateSubdivisionsfilters();\n                        }\n\n                        return;\n\t\t\t\t\t};\n\n\t\t\t\t\tvar parts = hash.substring(1).split(','),\n\t\t\t\t\t\tre = /true/i;\n\n\t\t\t\t\tthis.filterData.DateStart(parts[0]);\n\t\t\t\t\tthis.filterData.DateEnd(parts[1]);\n\t\t\t\t\tthis.filterData.FullName(parts[2]);\n\t\t\t\t\tthis.filterData.Profession(parts[3]);\n\t\t\t\t\tthis.filterData.OnlyActive(re.test(parts[4]));\n                    this.filterData.SubdivisionsList = decodeURIComponent(parts[5]);\n\t\t\t\t\tthis.filterData.WorkShiftId(parts[6]);\n\n                    if (subdivisionsCookie !== \"\") {\n                        this.filterData.SubdivisionsList = subdivisionsCookie;\n                    }\n\n                    this.updateSubdivisionsfilters();\n\t\t\t\t},\n                updateSubdivisionsfilters: function () {\n                    var subdividionsList = this.filterData.SubdivisionsList.split(separator);\n\n                    var allSubdivisions = '");
            output.Write(string.Join("^", Model.AllSubdivisions.Select(item => item.Value).ToArray()));
            // updateSubdivisionsfilters keeps only saved subdivision values that appear among all
            // offered values, unless none match, in which case the whole list is kept. For
            // example, saved A and B with only A offered selects A, while saved B alone with only
            // A offered still passes B. submitFilterData must serialize first, because that
            // refreshes SubdivisionsList before it is written to the cookie, which lasts 365 days.
            // It then sends the filter to the table and finally writes the hash.
            output.Write("'.split(separator);\n\n                    if (allSubdivisions && allSubdivisions.length > 0) {\n                        var newSubdividionsList = [];\n\n                        for (var i = 0; i < subdividionsList.length; i++) {\n                            if ((allSubdivisions.indexOf(subdividionsList[i]) > -1)) {\n                                newSubdividionsList.push(subdividionsList[i]);\n                            }\n                        }\n\n                        if (newSubdividionsList.length > 0) {\n                            subdividionsList = newSubdividionsList;\n                        }\n                    }\n\n                    if (subdivisonFilterList.length > 0) {\n                        subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);\n                    }\n                },\n\t\t\t\tsubmitFilterData: function () {\n\t\t\t\t\tvar filterData = this.serializeFilterData();\n                    $.Calvanex.setCookie('subdivisionsList', this.filterData.SubdivisionsList, 365);\n\t\t\t\t\ttableModel.requestData(ko.toJS(this.filterData));\n\n                    window.location.hash = filterData;\n\t\t\t\t},\n\t\t\t\tresetFilterData: function () {\n\t\t\t\t\tthis.filterData.DateStart('");
            output.Write(dateStart.ToShortDateString());
            output.Write("');\n\t\t\t\t\tthis.filterData.DateEnd('");
            output.Write(dateEnd.ToShortDateString());
            // Resetting clears the widget's selection and then submits, so the empty subdivision
            // list also overwrites the cookie.
            output.Write("');\n\t\t\t\t\tthis.filterData.FullName('');\n\t\t\t\t\tthis.filterData.Profession('');\n\t\t\t\t\tthis.filterData.OnlyActive(false);\n\n                    this.filterData.SubdivisionsList = '';\n                    var subdividionsList = this.filterData.SubdivisionsList.split(separator);\n                    if (subdivisonFilterList.length > 0)\n\t\t\t\t\t\tsubdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);\n\n                    this.filterData.WorkShiftId('");
            output.Write(workShift);
            // At startup the filter is restored from the hash, datepickers and buttons are set up,
            // and bindings are applied to the filter block only. The filter is then submitted
            // before the table's first load, so the first page of rows already uses the restored
            // filter.
            output.Write("');\n\n\t\t\t\t\tthis.submitFilterData();\n\t\t\t\t},\n\t\t\t\texpanded: ko.observable(false),\n\t\t\t\ttoggleCollapse: function () {\n\t\t\t\t\tthis.expanded(!this.expanded());\n\t\t\t\t\treturn false;\n\t\t\t\t}\n\t\t\t};\n\t\t\tviewModel.toggleLinkText = ko.computed(function () {\n\t\t\t\treturn this.expanded() ? 'скрыть' : 'показать';\n\t\t\t}, viewModel);\n\n\t\t\tviewModel.deserializeFilterData(decodeURIComponent(window.location.hash));\n\n\t\t\tblock.find('#dateBegin, #dateEnd')\n\t\t\t\t.datepicker({ changeMonth: true, changeYear: true });\n\n\t\t\t$('button').olimpbutton();\n\n\t\t\tko.applyBindings(viewModel, block[0]);\n\n\t\t\tviewModel.submitFilterData();\n\t\t\ttableModel.load();\n\t\t});\n    </script>\n");
        }

        private void BuildContentControl(Control control)
        {
            control.SetRenderMethodDelegate(RenderContent);
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Runs before the tree is built. BuildControlTree needs no resource strings, because
            // its literals are passed in directly.
            SetStringResourcePointer(stringResource, 0);
            BuildControlTree(this);
            // Attaches the dependency list that the first constructor call stored in the static
            // field.
            AddWrappedFileDependencies(fileDependencies);
        }

        public override int GetTypeHashCode()
        {
            // The same constant is returned for every instance.
            return 1415710213;
        }
    }
}
