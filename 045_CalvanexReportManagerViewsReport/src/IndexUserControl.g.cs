#pragma warning disable 1591

#pragma warning disable 0105
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
#pragma warning restore 0105

namespace Calvanex.ReportManager.Views.ReportManager {
    public class IndexUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Web.Controllers.Reporting.TemplatesListViewModel> {
        
        #line hidden
        
        public IndexUserControl() {
            this.AppRelativeVirtualPath = "~/Views/ReportManager/Index.ascx";
            if (!@__initialized) {
                @__initialized = true;
            }
        }

        private static object @__stringResource;
        private static int @__autoHandlers;
        private static bool @__initialized;
        
        [Obsolete]
        protected override int AutoHandlers {
            get { return @__autoHandlers; }
            set { @__autoHandlers = value; }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("<h1>");
            @__output.Write(Calvanex.I18N.Calvanex.Templates.Header);
            @__output.Write("</h1>\n\n<script type=\"text/html\" id=\"download-action\">\n    <a class=\"icon icon-sheet-small action\" title=\"");
            @__output.Write(Calvanex.I18N.Calvanex.Templates.Download);
            @__output.Write("\" data-bind=\"\n    attr: { href: '");
            @__output.Write(Url.Action("Download"));
            @__output.Write("/' + $data.Id() }\"></a>\n</script>\n\n<script type=\"text/html\" id=\"delete-action\">\n    <a href=\"#\" class=\"icon icon-delete-active action -has-dot-binding\" title=\"");
            @__output.Write(Calvanex.I18N.Calvanex.Templates.Delete);
            @__output.Write("\"\n       data-bind=\"click: deleteTemplate\"\n       data-dot-context=\"{{= it.$$contextId }}\">\n    </a>\n</script>\n\n");

            var nameColumn = new Calvanex.UI.Helpers.ColumnOptions("Name", Calvanex.I18N.Domain.Report.Name);

            if(Model.Type == Reporting.ReportType.Report) {
                nameColumn.TemplateId = "template-name";

                @__output.Write("<script type=\"text/javascript\">\n" +
                    "    function generateReport() {\n" +
                    "        var div = $('<div />').appendTo('body'), self = this;\n" +
                    "\n" +
                    "        div.load('");
                @__output.Write(Url.Action("Model", "ReportGenerator"));
                @__output.Write("', 'reportId=' + self.Guid() + '&nocache=' + (new Date()).getTime(), function (text, status) {\n" +
                    "            if (status === 'error')\n" +
                    "                return;\n" +
                    "\n" +
                    "            div.olimpdialog({\n" +
                    "                title: self.Name(),\n" +
                    "                draggable: false,\n" +
                    "                resizable: false,\n" +
                    "                modal: true,\n" +
                    "                width: '700px',\n" +
                    "                buttons: {\n" +
                    "                    '");
                @__output.Write(Calvanex.I18N.Calvanex.Templates.Generate);
                @__output.Write("': function () { submitFormIfValid() },\n" +
                    "                    '");
                @__output.Write(Calvanex.I18N.PlatformShared.Cancel);
                @__output.Write("': function () { div.olimpdialog('close') }\n" +
                    "                },\n" +
                    "                close: function () {\n" +
                    "                    $(\"#tree-dialog\").olimpdialog('destroy').remove();\n" +
                    "                    div.olimpdialog('destroy').remove();\n" +
                    "                }\n" +
                    "            });\n" +
                    "\n" +
                    "            var singleSelect = $(\"#test-group\").data(\"single-select\") || false;\n" +
                    "\n" +
                    "            var params = {\n" +
                    "                data: $('#redirect-group-id').val()\n" +
                    "            };\n" +
                    "\n" +
                    "            $.post('/Admin/GroupsTreeData/GetScrollUserGroups', params, function (json) {\n" +
                    "                var groupsView = $(\"#scrolling-group-view\")[0];\n" +
                    "                groupsView.items = json;\n" +
                    "            });\n" +
                    "\n" +
                    "            var groups = $(\"#scrolling-group\")[0];\n" +
                    "            if (singleSelect) {\n" +
                    "                groups.checkbox = false;\n" +
                    "            } else {\n" +
                    "                groups.checkbox = true;\n" +
                    "                groups.buttons = true;\n" +
                    "            }\n" +
                    "\n" +
                    "            $(\"#test\").appendTo(\"#test-group\");\n" +
                    "        });\n" +
                    "\n" +
                    "        $(document).off(\"keypress.reportGenerator\").on(\"keypress.reportGenerator\", \"form\", function (event) {\n" +
                    "            if (event.keyCode === 13) {\n" +
                    "                var validationStates = getFormValidationStates();\n" +
                    "                var isFormValid = $.map(validationStates, function (v) {\n" +
                    "                    manageMultiselectErrorMessage(v);\n" +
                    "                    if (!v.state)\n" +
                    "                        return false;\n" +
                    "                }).length === 0;\n" +
                    "                if (!isFormValid || validationStates.length == 0) {\n" +
                    "                    return false;\n" +
                    "                }\n" +
                    "                submitForm();\n" +
                    "                return false;\n" +
                    "            }\n" +
                    "        });\n" +
                    "\n" +
                    "        function submitFormIfValid() {\n" +
                    "            var validationStates = getFormValidationStates();\n" +
                    "            var isFormValid = $.map(validationStates, function (v) {\n" +
                    "                manageMultiselectErrorMessage(v);\n" +
                    "                if (!v.state)\n" +
                    "                    return false;\n" +
                    "            }).length = 0;\n" +
                    "            if (isFormValid || validationStates.filter(function (e) { return !e.state }).length == 0) {\n" +
                    "                submitForm();\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        function manageMultiselectErrorMessage(v) {\n" +
                    "            if (!v.state) {\n" +
                    "                showMultiselectError(v.className);\n" +
                    "            } else {\n" +
                    "                hideMultiselectErrorIfRequired(v.className);\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        function submitForm() {\n" +
                    "            var groupsView = $(\"#scrolling-group-view\")[0];\n" +
                    "            var selected = groupsView.selected;\n" +
                    "\n" +
                    "            var groups = \"\";\n" +
                    "            for (var i = 0; i < selected.length; i++) {\n" +
                    "                groups += selected[i].id + \",\";\n" +
                    "            }\n" +
                    "\n" +
                    "            if (groups.length > 0)\n" +
                    "                groups = groups.substring(0, groups.length - 1);\n" +
                    "\n" +
                    "            $('#group-id').val(groups);\n" +
                    "\n" +
                    "            div.find('form:first').submit();\n" +
                    "        }\n" +
                    "\n" +
                    "        function isAnyMultiselectOptionSelected(multiselectList) {\n" +
                    "            return multiselectList.children('li')[0] !== undefined;\n" +
                    "        }\n" +
                    "\n" +
                    "        function getFormValidationStates() {\n" +
                    "            var result = $.map($('.calvanex-multiselect-list'), function (e) {\n" +
                    "                var className = $.map(e.classList, function (c) {\n" +
                    "                    if (c.indexOf('report-field-') >= 0)\n" +
                    "                        return c;\n" +
                    "                }).toString();\n" +
                    "                var multiselectList = $('.calvanex-multiselect-list.' + className);\n" +
                    "                return { className: className, state: isAnyMultiselectOptionSelected(multiselectList) };\n" +
                    "            });\n" +
                    "\n" +
                    "            return result;\n" +
                    "        }\n" +
                    "\n" +
                    "        function showMultiselectError(className) {\n" +
                    "            var selector = '.calvanex-multiselect-list.' + className;\n" +
                    "            var multiselectErrorDiv = $(selector).parent().parent().children('#multiselect-error-div');\n" +
                    "            if (!multiselectErrorDiv[0]) {\n" +
                    "                pasteValidationErrorDiv(selector);\n" +
                    "            } else {\n" +
                    "                multiselectErrorDiv.show();\n" +
                    "            }\n" +
                    "            $(div.find('form:first').find('th:first')).css('padding-top', '10px');\n" +
                    "        }\n" +
                    "\n" +
                    "        function hideMultiselectErrorIfRequired(className) {\n" +
                    "            var selector = '.calvanex-multiselect-list.' + className;\n" +
                    "            var multiselectErrorDiv = $(selector).parent().parent().children('#multiselect-error-div');\n" +
                    "            if (multiselectErrorDiv[0]) {\n" +
                    "                multiselectErrorDiv.hide();\n" +
                    "                $(div.find('form:first').find('th:first')).css('padding-top', '');\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        function pasteValidationErrorDiv(selector) {\n" +
                    "            var td = $(selector).parent().parent();\n" +
                    "            td.prepend(getValidationErrorDiv());\n" +
                    "        }\n" +
                    "\n" +
                    "        function getValidationErrorDiv() {\n" +
                    "            var validationErrorDiv = $('<div />', { 'class': 'calvanex-validation-error', 'id': 'multiselect-error-div' });\n" +
                    "            var errorTextSpan = $('<span />', { 'text': '");
                @__output.Write(Calvanex.I18N.Calvanex.Report.NoItemSelected);
                @__output.Write("' });\n" +
                    "            validationErrorDiv.append($('<span />', { 'class': 'field-validation-error' }).append(errorTextSpan));\n" +
                    "            return validationErrorDiv;\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    function deleteTemplate() {\n" +
                    "        var self = this;\n" +
                    "        action = function () {\n" +
                    "            $.post('");
                @__output.Write(Url.Action("Delete"));
                @__output.Write("', { id: self.Id() }, function (data) {\n" +
                    "                $.Calvanex.showNewSuccess($.i18n.t('RemoveTemplateSuccessfully'));\n" +
                    "                $('#report-template-table').data('viewModel').reload();\n" +
                    "            });\n" +
                    "        }\n" +
                    "\n" +
                    "        $.Calvanex.showConfirmDialog('modalDeleteTemplateConfirm', action);\n" +
                    "    }\n" +
                    "</script>\n" +
                    "\n" +
                    "<script type=\"text/html\" id=\"template-name\">\n" +
                    "    <a href=\"#\" data-bind=\"text: Name, click: generateReport\"></a>\n" +
                    "</script>\n");
            }

            if(Model.AllowManage) {
                @__output.Write("<div id=\"upload-dialog\" style=\"display: none\">\n    ");
                Html.RenderAction("Upload", new { type = Model.Type });
                @__output.Write("</div>\n");
            }

            @__output.Write("<div class=\"block\">\n    ");

            var actions = new System.Collections.Generic.List<Calvanex.UI.Helpers.RowAction>();
            actions.Add(new Calvanex.UI.Helpers.TemplateAction("download-action"));

            if(Model.AllowManage) {
                actions.Add(new Calvanex.UI.Helpers.TemplateAction("delete-action"));
            }

            var tableActions = new Calvanex.UI.Helpers.TableAction[]
            {
                new Calvanex.UI.Helpers.FileUploadAction("upload-dialog", "template-xml-fake-frame", Calvanex.I18N.Calvanex.Templates.Add, new Calvanex.UI.Helpers.DialogOptions { Title = Calvanex.I18N.Calvanex.Templates.UploadTitle, Width = "580px" })
                    { Disabled = !Model.AllowManage }
            };

            Calvanex.UI.Helpers.TableHelpers.Table(Html,
                new Calvanex.UI.Helpers.TableOptions
                {
                    SelectUrl = Url.Action("GetTemplates", new { type = Model.Type }),
                    DefaultSortColumn = "Name",
                    PagingDefaultSize = 20,
                    Columns = new[]
                    {
                        nameColumn
                    },
                    TableActions = tableActions,
                    Actions = actions.ToArray()
                },
                new { id = "report-template-table" });

            @__output.Write("</div>");
        }
        #pragma warning restore 1591

        private void @__BuildControlTree(global::Calvanex.ReportManager.Views.ReportManager.IndexUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }
        static IndexUserControl() {
        }
    }
}
