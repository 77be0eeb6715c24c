/*
 * Renders the incidents list page inside the Programs master page. The page has a name filter, a
 * CSV download link, edit and upload dialogs filled by the Edit and Upload partials, and an
 * incidents table with download, edit and delete row actions. The constructor stores the master
 * and view file dependencies in static fields, once for the type; FrameworkInitialize then builds
 * the control tree and attaches those dependencies. The control tree registers one content
 * template whose builder installs __Render__bctrl_11 as the render delegate, so all markup and
 * script are written when that content renders. The emitted script ties the filter to the table,
 * keeps the filter in the URL hash and loads the table only after the filter is applied.
 */
#pragma warning disable 1591

namespace Calvanex.Programs.Views.Incidents {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    /// Page handler for the incidents view, typed to IncidentEditViewModel; only its
    /// SubdivisionSeparator is read here, and the edit form itself comes from the Edit partial.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Programs.ViewModels.IncidentEditViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call so that later instances reuse the dependency list
        /// instead of rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Shared by every instance; filled in the constructor and read in FrameworkInitialize, so
        /// a page must be constructed before it is initialized.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Static, so a value assigned through AutoHandlers on one instance is seen by all
        /// instances of this page.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the virtual path before the dependency check, and wraps the master page and the
        /// view file as dependencies on the first construction only.
        /// </summary>
        public @IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Incidents/Index.aspx";
            if ((global::Calvanex.Programs.Views.Incidents.IndexPage.@__initialized == false)) {
                global::Calvanex.Programs.Views.Incidents.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "/Views/Shared/Programs.master",
                        "~/Views/Incidents/Index.aspx"});
                global::Calvanex.Programs.Views.Incidents.IndexPage.@__initialized = true;
            }
        }
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Programs.Views.Incidents.IndexPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Programs.Views.Incidents.IndexPage.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication serving the current request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; a profile of any other type makes this
        /// getter throw InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Master page and culture are set before the content template is added, and the template
        /// is registered under the placeholder ID Calvanex_Programs_Content, so the master page
        /// must expose a placeholder with that ID.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Programs.Views.Incidents.IndexPage @__ctrl) {
            this.MasterPageFile = "/Views/Shared/Programs.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Programs_Content", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_11));
        }
        
        /// <summary>
        /// Writes the whole page body: static markup, the two dialog partials, Knockout templates,
        /// the table and the page script, with server values such as action URLs and the
        /// subdivision separator spliced into the text.
        /// </summary>
        private void @__Render__bctrl_11(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n\n");
            // Client validation is enabled before the Edit and Upload partials render, so the
            // forms they emit carry the unobtrusive validation attributes that the isdatetime rule
            // below relies on.
            this.Html.EnableClientValidation();
            @__output.Write("<div id=\"filter-block\">\t\n\t<h1>Фильтр (<a href=\"#\" class=\"link-button\"" +
                    " data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\t\n\t<div " +
                    " class=\"block\">\t\n\t\t<table class=\"form-table\"  data-bind=\"visible: expanded" +
                    "\">\t\t\n\t\t\t<tr>\n\t\t\t\t<th>Наименование</th>\n\t\t\t\t<td>\n\t\t\t\t\t<inpu" +
                    "t type=\"text\" data-bind=\"value: filterData.Name\" /> \n\t\t\t\t</td>\n\t\t\t</tr" +
                    ">\n\t\t\t<tr class=\"last\">\n\t\t\t\t<td colspan=\"2\">\n\t\t\t\t\t<button type=\"butt" +
                    "on\" data-bind=\"click: submitFilterData\">Показать</button>\n\t\t\t\t\t<button type" +
                    "=\"button\" data-bind=\"click: resetFilterData\">Сбросить</button>\n\t\t\t\t</td>\n" +
                    "\t\t\t</tr>\n\t\t</table>\n\t</div>\n</div>\t\n\n<div class=\"header-block\">\n    <" +
                    "h1>Происшествия</h1>\n    <a href=\"#\" id=\"download-incidents-csv\">");
            @__output.Write(global::Calvanex.I18N.Briefing.UI.DownloadCSV);
            @__output.Write("</a>\n</div>\n\n<div id=\"edit-dialog\">\t\n\t");
            this.Html.RenderPartial("Edit");
            @__output.Write("</div>\n\n<div id=\"upload-dialog\">\n\t");
            this.Html.RenderPartial("Upload");
            @__output.Write("</div>\t\n\t\n<script type=\"text/html\" id=\"download-action\">\n\t<a class=\"icon i" +
                    "con-download action\" title=\"Выгрузить происшествие\" data-bind=\"\n\t\tattr: { href: " +
                    "\'");
            // The row template appends '/' and the row Id to the Download action URL; for Id 7 the
            // link becomes the Download URL followed by /7.
            @__output.Write(this.Url.Action("Download"));
            @__output.Write("/\' + $data.Id() }\">\n\t</a>\n</script>\n    \n<script id=\"for-all-workers-templ" +
                    "ate\" type=\"text/html\">\n    <!-- ko if: $data.ForAllWolkers -->\n    Да\n    <!-- /" +
                    "ko -->\n\n    <!-- ko ifnot: $data.ForAllWolkers -->\n    Нет\n    <!-- /ko -->\n</" +
                    "script>\n    \n<script type=\"text/html\" id=\"subdivisions-list-template\">\n    <span da" +
                    "ta-bind=\"text: function () { return $data.SubdivisionsList().replace(/");
            // The separator is written as-is into a JavaScript regex literal, so any regex
            // metacharacters in it keep their regex meaning; every match is replaced with a comma
            // and space for display.
            @__output.Write(this.Model.SubdivisionSeparator);
            @__output.Write("/g, \', \'); }()\"></span>\n</script>\n\t\n<div class=\"block\">\t\n\t");
            // ManualLoad keeps the table from fetching GetIncidents on its own; the script later
            // calls tableModel.load() after the filter has been applied. The final anonymous
            // object sets the element id to incidents, which the script uses to find the table
            // view model and its sorting.
            Calvanex.UI.Helpers.TableHelpers.Table(this.Html, new Calvanex.UI.Helpers.TableOptions {
                        SelectUrl = this.Url.Action("GetIncidents"), 
                        DefaultSortColumn = "Name", 
                        ManualLoad = true, 
                        Columns = new Calvanex.UI.Helpers.ColumnOptions[] {
                                new Calvanex.UI.Helpers.ColumnOptions("Name", "Наименование", null, true), 
                                new Calvanex.UI.Helpers.ColumnOptions("PassUntil", "Ознакомиться до", null, true), 
                                new Calvanex.UI.Helpers.ColumnOptions("ForAllWolkers", "Ознакомлять новых рабо" +
                                    "тников", null, true) {
                                    TemplateId = "for-all-workers-template"
                                }, 
                                new Calvanex.UI.Helpers.ColumnOptions("SubdivisionsList", "Подразделения", null, false) {
                                    TemplateId = "subdivisions-list-template"
                                }}, 
                        TableActions = new Calvanex.UI.Helpers.TableAction[] {
                                new Calvanex.UI.Helpers.FileUploadAction("upload-dialog", "template-pdf-fake-f" +
                                    "rame", "Загрузить", new Calvanex.UI.Helpers.DialogOptions {
                                        Title = "Загрузка происшествия", 
                                        Width = "680px"
                                    }, null) {
                                    // Upload callback: the argument 'error' shows a warning and
                                    // any other value shows a success message.
                                    OnUploaded = "function(e) { if(e == \'error\') {$.Calvanex.showWarning(\'Документ происшествия некоррект" +
                                        "ен\');} else {$.Calvanex.showSuccess(\'Происшествие успешно добавлено\');} }"
                                }}, 
                        Actions = new Calvanex.UI.Helpers.RowAction[] {
                                new Calvanex.UI.Helpers.TemplateAction("download-action"), 
                                new Calvanex.UI.Helpers.EditAction("edit-dialog", new Calvanex.UI.Helpers.DialogOptions {
                                            Title = "Редактировать", 
                                            Width = "530px"
                                        }), 
                                new Calvanex.UI.Helpers.DeleteAction(this.Url.Action("Delete"), "Происшествие б" +
                                    "удет удалено. Продолжить?") {
                                    OnDeleted = "function() { $.Calvanex.showSuccess(\'Происшествие успешно удалено\') }"
                                }}}, new {
                        id = "incidents"
                    });
            // The isdatetime rule accepts only dd.mm.yyyy strings that survive a round trip
            // through ru-RU formatting. For example, 31.02.2021 parses as 3 March and formats as
            // 03.03.2021, and 1.2.2021 formats as 01.02.2021; both differ from the input and are
            // rejected. Non-ASCII characters are stripped from the formatted text before the
            // comparison. addSortDataToRequest copies the table's current sort column and
            // direction into a request object.
            @__output.Write("</div>\n<script type=\"text/javascript\">\n\n    $.validator.unobtrusive.adapters.ad" +
                    "dBool(\'isdatetime\');\n    $.validator.addMethod(\'isdatetime\', function (value, ele" +
                    "ment, params) {\n        var from = value.split(\'.\');\n        if (from.length != " +
                    "3)\n            return false;\n        else if (from[2].length > 4)\n            re" +
                    "turn false;\n        else\n        {\n            var date = Date.parse(new Date(" +
                    "from[2] + \'-\' + from[1] + \'-\' + from[0]));\n\n            if (isNaN(date))\n         " +
                    "       return false;\n            else {\n                /* new Date(31 february" +
                    ") = 3 march*/\n                var newDateOptions = {\n                    year: \"nume" +
                    "ric\",\n                    month: \"2-digit\",\n                    day: \"2-digit\"\n    " +
                    "            };\n                return new Date(date).toLocaleString(\'ru-RU\', newDateO" +
                    "ptions).replace(/[^ -~]/g, \'\') == value;\n            }\n        }\n    }, \'\');" +
                    "\n\n    function addSortDataToRequest(data) {\n        var vm = ko.dataFor($(\"#incident" +
                    "s\")[0]);\n        data.SortColumn = vm.sorting().name;\n        data.SortAsc = vm.sor" +
                    "ting().asc;\n        return data;\n    };\n    $(function() {\n        //Edit\n  " +
                    "      var editDialog = $(\'#edit-dialog\');\n\n        editDialog.bind(\'afterSubmit\'," +
                    " function(ev, data) {\n            !data.isNew && $.Calvanex.showSuccess(\'Данные документ" +
                    "а успешно обновлены\');\n        });\n\n        editDialog.bind(\'afterApply\', funct" +
                    "ion() {\n            var editSubdivisionList = $(\'#edit-subdivisions-list\');\n\n    " +
                    "        editSubdivisionList.multiselect({\n                url: \'");
            // Runs on each afterApply of the edit dialog, so the subdivision multiselect and the
            // date picker are attached to the freshly applied edit form.
            @__output.Write(this.Url.Action("LookupSubdivisions"));
            @__output.Write("\',\n                separator: \'");
            @__output.Write(this.Model.SubdivisionSeparator);
            @__output.Write("\',\n                createOnEnter: false,\n                showAddAndRemoveAll: tr" +
                    "ue\n            });\n\n            $(\'#edit-pass-until\').datepicker({ changeMonth: " +
                    "true, changeYear: true });\n        });\n\n        //Upload\n\n        var uploadS" +
                    "ubdivisionsList = $(\'#upload-subdivisions-list\');\n\n        $(\'#upload-dialog\').bind" +
                    "(\'afterApply\', function() {\n            uploadSubdivisionsList.data().multiselect.cle" +
                    "ar();\n        });\n\n        $(\'#upload-pass-until\').datepicker({\n            chang" +
                    "eMonth: true,\n            changeYear: true,\n            onSelect: function(select, e" +
                    "vent) {\n                $(\'#upload-pass-until\').val(select);\n                $(\'#up" +
                    "load-pass-until\').valid();\n            }\n        });\n\n        uploadSubdivisionsLis" +
                    "t.multiselect({\n            url: \'");
            // The upload multiselect is set up once at page load and cleared after every apply of
            // the upload dialog, so selections do not carry over between uploads.
            @__output.Write(this.Url.Action("LookupSubdivisions"));
            @__output.Write("\',\n            separator: \'");
            @__output.Write(this.Model.SubdivisionSeparator);
            // The filter is stored in the URL hash as comma-joined fields; deserializing drops the
            // leading '#' and takes the first part, so the hash #abc,def restores the name abc.
            // The steps run in order: restore from the hash, bind, submit (which requests data and
            // rewrites the hash), then load the table. The DataTransfer remembers the last chosen
            // PDF so that an emptied file input gets that file back. The downloadCsvRun flag
            // ignores clicks while a CSV request is running and is cleared in complete, whether
            // the request succeeds or fails.
            @__output.Write("\',\n            createOnEnter: false,\n            showAddAndRemoveAll: tru" +
                    "e\n        });\n\n        //Filter\n        var block = $(\'#filter-block\'),\n     " +
                    "       tableModel = $(\'#incidents\').data(\'viewModel\'),\n            viewModel = {" +
                    "\n                filterData: {\n                    Name: ko.observable()\n          " +
                    "      },\n                serializeFilterData: function() {\n                    r" +
                    "eturn [this.filterData.Name()].join(\',\')\n                },\n                deserial" +
                    "izeFilterData: function(hash) {\n                    if (!hash) return;\n\n          " +
                    "          var parts = hash.substring(1).split(\',\'),\n                        re = /tr" +
                    "ue/i;\n                    this.filterData.Name(parts[0]);\n                },\n       " +
                    "         submitFilterData: function() {\n                    tableModel.requestData(ko" +
                    ".toJS(this.filterData));\n\n                    window.location.hash = this.serialize" +
                    "FilterData();\n                },\n                resetFilterData: function() {\n    " +
                    "                this.filterData.Name(\'\');\n                    this.submitFilterData()" +
                    ";\n                },\n                expanded: ko.observable(false),\n             " +
                    "   toggleCollapse: function() {\n                    this.expanded(!this.expanded());" +
                    "\n                    return false;\n                }\n            };\n        view" +
                    "Model.toggleLinkText = ko.computed(function() {\n            return this.expanded() ? " +
                    "\'скрыть\' : \'показать\';\n        }, viewModel);\n\n        viewModel.deserializeFilt" +
                    "erData(decodeURIComponent(window.location.hash));\n\n        $(\'button\').olimpbutton();" +
                    "\n\n        ko.applyBindings(viewModel, block[0]);\n\n        viewModel.submitFilterD" +
                    "ata();\n        tableModel.load();\n\n        var dataTransfer = new DataTransfer();\n" +
                    "\n        $(\'#PdfFile\').bind(\'change\', function (e) {\n            if (e.target.valu" +
                    "e == \"\")\n                this.files = dataTransfer.files;\n        });\n\n        $(" +
                    "\'#PdfFile\').bind(\'click\', function (e) {\n            if (e.target.value != \"\")\n   " +
                    "         {\n                dataTransfer.items.clear();\n                dataTransfer.i" +
                    "tems.add(e.target.files[0]);\n            }\n        });\n\n        var downloadCsvR" +
                    "un = false;\n\n        $(\"#download-incidents-csv\").off().on(\"click\", function () {" +
                    "\n            if (downloadCsvRun)\n                return;\n\n            downloadC" +
                    "svRun = true;\n            $.Calvanex.showLoader();\n            var $self = $(this);\n" +
                    "            $self.attr(\'disabled\', true);\n            var viewModel = ko.dataFor($(\"#" +
                    "filter-block\")[0]);\n            $.ajax({\n                type: \'GET\',\n               " +
                    " url: \'");
            // The CSV request carries the current filter fields plus the table's sort column and
            // direction as query parameters; a successful response is passed to downloadCSV as
            // briefing-incidents.csv.
            @__output.Write(this.Url.Action("DownloadIncidentsCSV"));
            @__output.Write("?\' + convertToRequestFormData(addSortDataToRequest(ko.toJS(viewModel.filterData" +
                    "))),\n                contentType: \"text/csv; charset=utf-8\",\n                success" +
                    ": function (data) {\n                    downloadCSV(data, \'briefing-incidents.csv\');" +
                    "\n                },\n                complete: function () {\n                    $.Ol" +
                    "imp.hideLoader();\n                    $self.removeAttr(\"disabled\");\n                 " +
                    "   downloadCsvRun = false;\n                }\n            });\n        });\n    });\n<" +
                    "/script>\t\t\n");
        }
        
        /// <summary>
        /// Makes the content control render through __Render__bctrl_11 instead of through child
        /// controls.
        /// </summary>
        private void @__BuildControl__bctrl_11(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_11));
        }
        
        /// <summary>
        /// The base initialization runs first; the control tree is then built, and the static
        /// dependency list filled by the constructor is attached afterward.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Programs.Views.Incidents.IndexPage.@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Programs.Views.Incidents.IndexPage.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value that is the same for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1012920769;
        }
    }
}
#pragma warning restore 1591
