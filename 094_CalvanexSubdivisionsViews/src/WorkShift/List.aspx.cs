/*
 * Builds the work-shift list page inside Register.master. The page shows a collapsible filter, a
 * header with a CSV download link, the edit dialog, a table of shifts loaded from GetWorkShifts,
 * and an inline script that connects them. The constructor records the page's file dependencies
 * once in a static field. FrameworkInitialize sets the master page, registers a content template
 * whose render method writes all the markup, and then attaches those dependencies. In the browser,
 * the filter model first restores Name from the URL hash and binds to the filter block. It then
 * requests table data with that filter and loads the table. The CSV link sends the same filter
 * together with the table's current sort.
 */
namespace Calvanex.Subdivisions.Views.WorkShift {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    using Calvanex.Subdivisions;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;

    public class ListPage : CalvanexViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

        public ListPage() {
            this.AppRelativeVirtualPath = "~/Views/WorkShift/List.aspx";
            // The dependency list is built only on the first construction; later instances reuse
            // the static wrapped result.
            if ((__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Register.master";
                dependencies[1] = "~/Views/WorkShift/List.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(Calvanex.Subdivisions.Views.WorkShift.ListPage __ctrl) {
            // The master page must be set before the content template is added; the template is
            // registered under Calvanex_Register_Content, the region this page fills in the
            // master.
            this.MasterPageFile = @"/Views/Shared/Register.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Register_Content", new CompiledTemplateBuilder(this.__BuildControl__bctrl_5));
        }

        /// <summary>
        /// Writes the whole content region in document order: the filter block, header, edit
        /// dialog, table and script.
        /// </summary>
        private void __Render__bctrl_5(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    \n    <div id=\"filter-block\">\n        <h1>");
            __output.Write(I18N.WorkShifts.Filter);
            __output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\t\n        <div class=\"block\">\t\n            <table class=\"form-table\" data-bind=\"visible: expanded\">\t\t\n                <tr>\n                    <th>");
            __output.Write(I18N.WorkShifts.Name);
            __output.Write("</th>\n                    <td>\n                        <input type=\"text\" data-bind=\"value: filterData.Name\" /> \n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click: submitFilterData\">Показать</button>\n                        <button type=\"button\" data-bind=\"click: resetFilterData\">Сбросить</button>\n                    </td>\n                </tr>\n            </table>\t\t\n        </div>\n    </div>\t\n    <div class=\"header-block\">\n        <h1>");
            __output.Write(I18N.WorkShifts.WorkShiftsTitle);
            __output.Write("</h1>\n        <a href=\"#\" id=\"download-work-shifts-csv\">");
            __output.Write(Calvanex.I18N.Briefing.UI.DownloadCSV);
            __output.Write("</a>\n    </div>\n    <div id=\"edit-dialog\">\n        ");
            // Writes the Edit action's output directly into the response inside #edit-dialog; the
            // table's EditAction below refers to this same element id.
            this.Html.RenderAction("Edit");
            __output.Write("</div>\n    <div class=\"block\">\n        ");
            // New supplies Id 0 and an empty Name as the starting values for an added row,
            // matching the Id and Name fields bound in the edit form. ManualLoad is set, and the
            // script calls tableModel.load() itself after the filter has been applied. The id
            // "workshifts" is the element the script looks up through ko.dataFor and
            // .data('viewModel').
            this.Html.Table(new TableOptions {
                SelectUrl = this.Url.Action("GetWorkShifts"),
                Adding = new AddingOptions {
                    Text = I18N.WorkShifts.Add,
                    DialogTitle = I18N.WorkShifts.Add,
                    New = new {
                        Id = 0,
                        Name = String.Empty
                    }
                },
                ManualLoad = true,
                DefaultSortColumn = "Name",
                Columns = new ColumnOptions[] {
                    new ColumnOptions("Name", I18N.WorkShifts.Name, null, true)
                },
                Actions = new RowAction[] {
                    new EditAction("edit-dialog", new DialogOptions {
                        Title = I18N.WorkShifts.Editing,
                        Width = "580px"
                    }, null),
                    new DeleteAction(this.Url.Action("Delete"), I18N.WorkShifts.ConfirmDelete, null, null) {
                        OnDeleted = "function() { $.Calvanex.showSuccess('" + I18N.WorkShifts.SuccessfullyDeletedMsg + "') }"
                    }
                },
            }, new {
                id = "workshifts"
            });
            // addSortDataToRequest copies the table view model's current sort name and direction
            // onto the request data. The downloadCsvRun flag ignores clicks while a download is in
            // flight. The flag is cleared in complete, so it resets whether the request succeeds
            // or fails. The query string combines the filter fields with the sort fields.
            __output.Write("</div>\n\n    <script type=\"text/javascript\">\n        function addSortDataToRequest(data) {\n            var vm = ko.dataFor($(\"#workshifts\")[0]);\n            data.SortColumn = vm.sorting().name;\n            data.SortAsc = vm.sorting().asc;\n            return data;\n        };\n        $(function () {\n            var downloadCsvRun = false;\n\n            $(\"#download-work-shifts-csv\").off().on(\"click\", function () {\n                if (downloadCsvRun)\n                    return;\n\n                downloadCsvRun = true;\n                $.Calvanex.showLoader();\n                var $self = $(this);\n                $self.attr('disabled', true);\n                var viewModel = ko.dataFor($(\"#filter-block\")[0]);\n                $.ajax({\n                    type: 'GET',\n                    url: '");
            __output.Write(this.Url.Action("DownloadWorkShiftsCSV"));
            // afterSubmit receives data.isNew from the edit dialog and uses it to choose between
            // the created and updated messages.
            __output.Write("?'\n                        + convertToRequestFormData(addSortDataToRequest(ko.toJS(viewModel.filterData))),\n                    contentType: \"text/csv; charset=utf-8\",\n                    success: function (data) {\n                        downloadCSV(data, 'briefing-workshifts.csv');\n                    },\n                    complete: function () {\n                        $.Calvanex.hideLoader();\n                        $self.removeAttr(\"disabled\");\n                        downloadCsvRun = false;\n                    }\n                });\n            });\n\n            $('#edit-dialog').bind('afterSubmit', function (ev, data) {\n                $.Calvanex.showSuccess(data.isNew ? '");
            __output.Write(I18N.WorkShifts.SuccessfullyCreatedMsg);
            __output.Write("' : '");
            __output.Write(I18N.WorkShifts.SuccessfullyUpdatedMsg);
            // The filter survives reloads through the URL hash. serializeFilterData joins the
            // fields with commas, and deserializeFilterData drops the leading '#' and takes the
            // first part. For example, Name "Night" becomes hash "#Night" and is restored as
            // "Night". The restore runs before applyBindings so the input shows it, then
            // submitFilterData sends it to the table, and load() runs last.
            __output.Write("');\n            });\n\n            var block = $('#filter-block'),\n                tableModel = $('#workshifts').data('viewModel'),\n                viewModel = {\n                    filterData: {\n                        Name: ko.observable()\n                    },\n                    serializeFilterData: function () {\n                        return [this.filterData.Name()].join(',');\n                    },\n                    deserializeFilterData: function (hash) {\n                        if (!hash) return;\n\n                        var parts = hash.substring(1).split(',');\n                        this.filterData.Name(parts[0]);\n                    },\n                    submitFilterData: function () {\n                        tableModel.requestData(ko.toJS(this.filterData));\n\n                        window.location.hash = this.serializeFilterData();\n                    },\n                    resetFilterData: function () {\n                        this.filterData.Name('');\n                        this.submitFilterData();\n                    },\n                    expanded: ko.observable(false),\n                    toggleCollapse: function () {\n                        this.expanded(!this.expanded());\n                        return false;\n                    }\n                };\n\n            viewModel.toggleLinkText = ko.computed(function () {\n                return this.expanded() ? 'скрыть' : 'показать';\n            }, viewModel);\n            viewModel.deserializeFilterData(decodeURIComponent(window.location.hash));\n                \n            $('button').olimpbutton();\n\n            ko.applyBindings(viewModel, block[0]);\n\n            viewModel.submitFilterData();\n\n            tableModel.load();\n        });\n    </script>\n");
        }

        private void __BuildControl__bctrl_5(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__bctrl_5));
        }

        /// <summary>
        /// File dependencies are attached after the control tree is built, reusing the list the
        /// constructor wrapped.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed value for this page type instead of computing one.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1982651444;
        }
    }
}
