namespace Calvanex.Monitoring.Views.StudyFlowsMonitoring {
    using System;


    /// <summary>
    /// TimesheetEditUserControl
    /// </summary>
    public class TimesheetEditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Monitoring.ViewModels.TimesheetEditViewModel> {

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </summary>
        private static int __autoHandlers;
        
        public TimesheetEditUserControl() {
            this.AppRelativeVirtualPath = "~/Views/StudyFlowsMonitoring/TimesheetEdit.ascx";
            if ((global::Calvanex.Monitoring.Views.StudyFlowsMonitoring.TimesheetEditUserControl.__initialized == false)) {
                global::Calvanex.Monitoring.Views.StudyFlowsMonitoring.TimesheetEditUserControl.__initialized = true;
            }
        }

        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Monitoring.Views.StudyFlowsMonitoring.TimesheetEditUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Monitoring.Views.StudyFlowsMonitoring.TimesheetEditUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Auto-generated property.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Auto-generated property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
__output.Write("<script type=\"text/javascript\">\n    $(function () {\n        $(\"#datepicker\").datepicker({ altField: \"#fill-timesheet-datetime\", changeMonth: true, changeYear: true });\n\n        $(\'#fill-timesheet-dialog\').olimpdialog({\n            autoOpen: false,\n            draggable: false,\n            resizable: false,\n            modal: true,\n            width: 467,\n            title: \'");
__output.Write(Calvanex.I18N.Calvanex.Monitoring.ChooseFinishDate);
__output.Write("\',\n            onClose: function() {\n                $(\"#hour-number\").val(\'\');\n            },\n            buttons: {\n                \'");
__output.Write(Calvanex.I18N.PlatformShared.Save);
__output.Write("\': function () {\n                    var form = $(\'#fill-timesheet-dialog\').wrapInner(\'<div class=\"edit-action-content-wrapper\"></div>\').find(\'form:first\'),\n                        isValid = form.valid()\n                    if (!isValid)\n                        return;\n\n                    var dialog = $(\'#fill-timesheet-dialog\').data(\'ui-olimpdialog\');\n                    var titleBarCloseButton = dialog.uiDialogTitlebar.children()[1];\n                    var btnSave = dialog.uiDialogButtonPane.children()[0];\n                    var btnClose = dialog.uiDialogButtonPane.children()[1];\n                    $(btnSave).addClass(\'calvanex-button-disabled\');\n                    $(btnSave).attr(\"disabled\", true);\n                    $(btnClose).addClass(\'calvanex-button-disabled\');\n                    $(btnClose).attr(\"disabled\", true);\n                    $(titleBarCloseButton).hide();\n\n                    var hourNumber = parseInt($(\"#hour-number\").val()),\n                        conductDate = $(\"#fill-timesheet-datetime\").val();\n\n                    $.post(\'");
__output.Write(base.Url.Action("FillTimesheet"));
__output.Write("\',\n                        form.serialize(), function (state) {\n                            $(btnSave).removeClass(\'calvanex-button-disabled\');\n                            $(btnSave).removeClass(\'calvanex-button-hover\');\n                            $(btnSave).attr(\"disabled\", false);\n                            $(btnClose).removeClass(\'calvanex-button-disabled\');\n                            $(btnClose).attr(\"disabled\", false);\n                            $(titleBarCloseButton).show();\n                            $(\'#fill-timesheet-dialog\').olimpdialog(\'close\');\n\n                            if (state.errorMessage) {\n                                $.Calvanex.showError(state.errorMessage);\n                                return;\n                            }\n\n                            if ($(\'#profile-timesheet-table-dialog\').data(\'employeeId\') === undefined) {\n\t                            $.Calvanex.showSuccess(\'");
__output.Write(Calvanex.I18N.Calvanex.StudyFlow.TimesheetFilled);
__output.Write("\');\n                                $(\'#employee-table\').data(\'viewModel\').reload();\n                            } else {\n                                $.post(\'");
__output.Write(base.Url.Action("GetEmployeeTimesheets"));
__output.Write("\',\n                                    {\n                                        EmployeeIdString: $(\'#profile-timesheet-table-dialog\').data(\'employeeId\'),\n                                        StudyFlowIdString: $(\"#StudyFlowId\").val()\n                                    },\n                                    function (json) {\n                                        $(\'#timesheets-table\').data(\'viewModel\').setRows(json.timesheets);\n                                    }, \'json\');\n                            }\n                        }).fail(function (r) {\n                            $(btnSave).removeClass(\'calvanex-button-disabled\');\n                            $(btnSave).removeClass(\'calvanex-button-hover\');\n                            $(btnSave).attr(\"disabled\", false);\n                            $(btnClose).removeClass(\'calvanex-button-disabled\');\n                            $(btnClose).attr(\"disabled\", false);\n                            $(titleBarCloseButton).show();\n                            $.Calvanex.showError(r.responseText);\n                        });\n                },\n                \'");
__output.Write(Calvanex.I18N.PlatformShared.Cancel);
__output.Write("\': function () {\n                    $(this).olimpdialog(\'close\');\n                }\n            }\n        });\n\n        window.fillTimesheet = function (model) {\n            if (model.selectedIds.length > 0 || $(\'#profile-timesheet-table-dialog\').data(\'employeeId\') !== \'undefined\') {\n                if (model.selectedIds.length > 0) {\n                    var ids = $.map(model.selectedIds, function (e) { return e; });\n                    $(\"#employee-ids\").val(ids.join(\'#\'));\n                } else {\n                    $(\"#employee-ids\").val($(\'#profile-timesheet-table-dialog\').data(\'employeeId\'));\n                }\n\n                if ($(\"#employee-ids\").val() != \'\') {\n                    $(\"#study-flow-id-modal\").val($(\"#StudyFlowId\").val());\n\n                    $(\'#fill-timesheet-dialog\').olimpdialog(\"open\");\n                } else {\n                    $.Calvanex.showWarning(\'");
__output.Write(Calvanex.I18N.Calvanex.Monitoring.NoEmployeeSelected);
__output.Write("\');\n                }\n            } else {\n                $.Calvanex.showWarning(\'");
__output.Write(Calvanex.I18N.Calvanex.Monitoring.NoEmployeeSelected);
__output.Write("\');\n            }\n        };\n    });\n</script>\n");
((global::System.Web.Mvc.HtmlHelper)base.Html).EnableClientValidation();
__output.Write("<div id=\"fill-timesheet-dialog\" class=\"hide-elements\">\n    ");
using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(((global::System.Web.Mvc.HtmlHelper)(base.Html)), "FillTimesheet", "StudyFlowsMonitoring", global::System.Web.Mvc.FormMethod.Post, ((object)(new {
autocomplete="off"})))) {
__output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor<Calvanex.Monitoring.ViewModels.TimesheetEditViewModel, string>(base.Html, m => m.EmployeeIds, ((object)(new {
id="employee-ids"}))));
__output.Write("\n    ");
__output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor<Calvanex.Monitoring.ViewModels.TimesheetEditViewModel, global::System.Guid>(base.Html, m => m.StudyFlowId, ((object)(new {
id="study-flow-id-modal"}))));
__output.Write("\n    <table style=\"width: 100%;\">\n        <tr>\n            <th class=\"normal-text left-text form-table-th\">");
__output.Write(Calvanex.I18N.Calvanex.StudyFlow.TimesheetDate);
__output.Write("</th>\n            <td class=\"form-table-td\">\n                <div class=\"calvanex-validation-error\">");
__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Monitoring.ViewModels.TimesheetEditViewModel, global::System.DateTime>(base.Html, m => m.TimesheetDate));
__output.Write("</div>\n                <div id=\"datepicker\"></div>\n                ");
__output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor<Calvanex.Monitoring.ViewModels.TimesheetEditViewModel, global::System.DateTime>(base.Html, m => m.TimesheetDate, ((object)(new {
id="fill-timesheet-datetime"}))));
__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th class=\"normal-text left-text form-table-th top-gray-line\">");
__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Monitoring.ViewModels.TimesheetEditViewModel, int>(base.Html, m => m.HourNumber));
__output.Write("</th>\n            <td class=\"form-table-td top-gray-line\">\n                <div class=\"calvanex-validation-error\">");
__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Monitoring.ViewModels.TimesheetEditViewModel, int>(base.Html, m => m.HourNumber));
__output.Write("</div>\n                ");
__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Monitoring.ViewModels.TimesheetEditViewModel, int>(base.Html, m => m.HourNumber, ((object)(new {
id="hour-number", style="width: 100%;"}))));
__output.Write("\n            </td>\n        </tr>\n    </table>\n    ");
}
__output.Write("</div>");
        }
        private void __BuildControlTree(global::Calvanex.Monitoring.Views.StudyFlowsMonitoring.TimesheetEditUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Monitoring.Views.StudyFlowsMonitoring.TimesheetEditUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
