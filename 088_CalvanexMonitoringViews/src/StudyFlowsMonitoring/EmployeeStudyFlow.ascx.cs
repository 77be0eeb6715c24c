/*
 * Renders a modal dialog for viewing and editing one employee's profiles and timesheets within a
 * study flow, together with the client script and row-action templates that drive it. All output
 * comes from a single render delegate that writes literal HTML and JavaScript interleaved with
 * localized strings and action URLs. The script's showProfilesAndTimesheets loads profiles, then
 * timesheets, fills both tables, stores the employee ID on the dialog element and opens it.
 * synchronizeProfilesForEmployee and updateTimesheetsViewModel later read that stored ID. The
 * script also depends on page elements #StudyFlowId and #employee-table and on each table's
 * data('viewModel').
 */
using System.Web.UI;
using Calvanex.UI.Helpers;
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using Calvanex.Monitoring.ViewModels;
using MonitoringI18N = Calvanex.I18N.Calvanex.Monitoring;
using StudyFlowI18N = Calvanex.I18N.Calvanex.StudyFlow;

namespace Calvanex.Monitoring.Views.StudyFlowsMonitoring {
    /// <summary>
    /// The model type parameter comes from the base class, but the render code shown reads only
    /// helpers and resources, not the model.
    /// </summary>
    public class EmployeeStudyFlowUserControl : CalvanexViewUserControl<StudyFlowsMonitoringViewModel> {
        public EmployeeStudyFlowUserControl() {
            AppRelativeVirtualPath = "~/Views/StudyFlowsMonitoring/EmployeeStudyFlow.ascx";
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The delegate replaces normal child rendering, so RenderContent alone produces this
            // control's output.
            SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// The Html.Table and TableInitializationScript calls sit as statements between the writes,
        /// at the positions where their markup belongs in the output.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container) {
            output.Write(
                "<script type=\"text/javascript\">\n" +
                "    $(function () {\n" +
                "        $('#profile-timesheet-table-dialog').olimpdialog({\n" +
                "            autoOpen: false,\n" +
                "            draggable: false,\n" +
                "            resizable: false,\n" +
                "            modal: true,\n" +
                "            width: '70%',\n" +
                "            fixedHeight: 0.7,\n" +
                "            title: '");
            output.Write(StudyFlowI18N.TimesheetsEditTitle);
            // Opening the dialog clears checked profiles. Closing it removes the stored employee
            // ID, which turns updateTimesheetsViewModel into a no-op until the next open, and
            // reloads the employee table.
            output.Write(
                "',\n" +
                "            onOpen: function () {\n" +
                "                $(\"#profiles-table\").data('viewModel').clearSelected();\n" +
                "            },\n" +
                "            onClose: function() {\n" +
                "                $('#profile-timesheet-table-dialog').removeData('employeeId');\n" +
                "                $('#employee-table').data('viewModel').reload();\n" +
                "            },\n" +
                "            buttons: {\n" +
                "                '");
            // The localized Close text becomes the button's object key and label.
            output.Write(PlatformShared.Close);
            // The profiles table's custom action invokes this with the checked rows. Their IDs are
            // joined with '#', so rows 4 and 9 give "4#9". With nothing checked, a warning is
            // shown and no request is sent.
            output.Write(
                "': function () {\n" +
                "                    $(this).olimpdialog('close');\n" +
                "                }\n" +
                "            }\n" +
                "        });\n" +
                "\n" +
                "        window.synchronizeProfilesForEmployee = function (model) {\n" +
                "            if (model.items.length > 0) {\n" +
                "                var profileIds = $.map(model.items, function (e) { return e.Id(); }).join('#');\n" +
                "            } else {\n" +
                "                $.Calvanex.showWarning('");
            output.Write(MonitoringI18N.NoProfilesSelected);
            output.Write(
                "');\n" +
                "                return;\n" +
                "            }\n" +
                "\n" +
                "            $.ajax({\n" +
                "\t            type: \"POST\",\n" +
                "\t            url: \"");
            // Given only an action name, Url.Action resolves against the current controller.
            output.Write(Url.Action("SynchronizeProfilesForEmployee"));
            output.Write(
                "\",\n" +
                "\t            data: {\n" +
                "\t                EmployeeIdString: $('#profile-timesheet-table-dialog').data('employeeId'),\n" +
                "\t                ProfileIdsString: profileIds,\n" +
                "\t                StudyFlowIdString: $(\"#StudyFlowId\").val()\n" +
                "\t            },\n" +
                "\t            success: function (state) {\n" +
                "\t                $.post('");
            output.Write(Url.Action("GetEmployeeProfiles"));
            // After synchronizing, the profiles table is reloaded so it reflects the new state for
            // the same employee and study flow.
            output.Write(
                "',\n" +
                "                        {\n" +
                "                            EmployeeIdString: $('#profile-timesheet-table-dialog').data('employeeId'),\n" +
                "                            StudyFlowIdString: $(\"#StudyFlowId\").val()\n" +
                "                        },\n" +
                "                        function (json) {\n" +
                "                            $('#profiles-table').data('viewModel').setRows(json.profiles);\n" +
                "                        }, 'json');\n" +
                "\t            }\n" +
                "\t        });\n" +
                "        }\n" +
                "\n" +
                "        window.showProfilesAndTimesheets = function (employeeId) {\n" +
                "            $.post('");
            // Profiles load first. If the response carries errorMessage, the error is shown and
            // the function stops before loading timesheets, storing the ID or opening the dialog.
            output.Write(Url.Action("GetEmployeeProfiles"));
            output.Write(
                "',\n" +
                "                { EmployeeIdString: employeeId, StudyFlowIdString: $(\"#StudyFlowId\").val() },\n" +
                "                function (json) {\n" +
                "                    if (json.errorMessage) {\n" +
                "                        $.Calvanex.showError(json.errorMessage);\n" +
                "                        return;\n" +
                "                    }\n" +
                "                    $('#profiles-table').data('viewModel').setRows(json.profiles);\n" +
                "\n" +
                "                    $.post('");
            // The timesheet request is nested in the profile callback, so the dialog opens only
            // after both tables are filled. The employee ID is stored just before opening.
            output.Write(Url.Action("GetEmployeeTimesheets"));
            output.Write(
                "',\n" +
                "                        { EmployeeIdString: employeeId, StudyFlowIdString: $(\"#StudyFlowId\").val() },\n" +
                "                        function (json) {\n" +
                "                            $('#timesheets-table').data('viewModel').setRows(json.timesheets);\n" +
                "                            $('#profile-timesheet-table-dialog').data('employeeId', employeeId);\n" +
                "                            $('#profile-timesheet-table-dialog').olimpdialog('open');\n" +
                "                        }, 'json');\n" +
                "                }, 'json');\n" +
                "        };\n" +
                "    });\n" +
                "\n" +
                "    function updateTimesheetsViewModel() {\n" +
                "        if ($('#profile-timesheet-table-dialog').data('employeeId') !== undefined) {\n" +
                "            $.post('");
            // Timesheets are refreshed only while the dialog holds an employee ID, which
            // showProfilesAndTimesheets sets and onClose removes.
            output.Write(Url.Action("GetEmployeeTimesheets"));
            output.Write(
                "',\n" +
                "            {\n" +
                "                EmployeeIdString: $('#profile-timesheet-table-dialog').data('employeeId'),\n" +
                "                StudyFlowIdString: $(\"#StudyFlowId\").val()\n" +
                "            },\n" +
                "            function (json) {\n" +
                "                $('#timesheets-table').data('viewModel').setRows(json.timesheets);\n" +
                "            }, 'json');\n" +
                "        }\n" +
                "    };\n" +
                "</script>\n" +
                "\n" +
                "<div id=\"profile-timesheet-table-dialog\" class=\"hide-elements\">\n" +
                "    <h1>");
            output.Write(StudyFlowI18N.Profiles);
            output.Write(
                "</h1>\n" +
                "        \n" +
                "    <div class=\"block\">\n" +
                "        ");
            // Checkboxes supply the selection that synchronizeProfilesForEmployee receives, and
            // sorting and paging are off. Initialization scripts are deferred and emitted after
            // the dialog markup.
            Html.Table(new TableOptions {
                OmitTemplates = true,
                DeferredInitializationScriptRendering = true,
                Sorting = false,
                Paging = false,
                Checkboxes = true,
                RowsHighlighting = true,
                Columns = new[] {
                    new ColumnOptions("Name", StudyFlowI18N.ProfileName, null, true, null),
                    new ColumnOptions("ProfileExist", StudyFlowI18N.ProfileExist, null, true, null),
                    new ColumnOptions("NextDate", StudyFlowI18N.NextDate, null, true, null)
                },
                TableActions = new TableAction[] {
                    new CustomTableAction("synchronizeProfilesForEmployee", null, StudyFlowI18N.SynchronizeProfiles, null)
                }
            }, new { id = "profiles-table" });
            output.Write(
                "</div>\n" +
                "\n" +
                "    <h1>");
            output.Write(StudyFlowI18N.Timesheets);
            output.Write(
                "</h1>\n" +
                "        \n" +
                "    <div class=\"block last-block\">\n" +
                "        ");
            // Rows start sorted by TrainingDate and paging is off. The delete action posts the
            // row's Id to DeleteTimesheet and then calls updateTimesheetsViewModel to reload the
            // list.
            Html.Table(new TableOptions {
                OmitTemplates = true,
                DeferredInitializationScriptRendering = true,
                Paging = false,
                DefaultSortColumn = "TrainingDate",
                Columns = new[] {
                    new ColumnOptions("TrainingDate", StudyFlowI18N.TimesheetDate, null, true, null),
                    new ColumnOptions("HourNumber", StudyFlowI18N.CountHour, null, false, null)
                },
                TableActions = new TableAction[] {
                    new CustomTableAction("fillTimesheet", null, StudyFlowI18N.FillTimesheet, null)
                },
                Actions = new RowAction[] {
                    new DeleteAction(Url.Action("DeleteTimesheet"), StudyFlowI18N.DeleteTimesheet,
                        "function getData(row){return {id: row.Id()}}", null,
                        "function() { updateTimesheetsViewModel(); }")
                }
            }, new { id = "timesheets-table" });
            output.Write(
                "</div>\n" +
                "</div>\n" +
                "\n");
            // Both initialization scripts are written after the dialog's closing tags, so they run
            // once the table markup exists.
            Html.TableInitializationScript("profiles-table");
            Html.TableInitializationScript("timesheets-table");
            // The employee table uses these text/html templates as row actions. The pencil icon
            // opens the dialog for the row's EmployeeId.
            output.Write(
                "<script type=\"text/html\" id=\"employee-studyflow-action\">\n" +
                "    <a href=\"#\" class=\"icon icon-pencil-active action\" title=\"");
            output.Write(StudyFlowI18N.TimesheetsEditTitle);
            output.Write(
                "\" \n" +
                "        data-bind=\"click: function () {\n" +
                "            showProfilesAndTimesheets($data.EmployeeId())\n" +
                "        }\"></a>\n" +
                "</script>\n" +
                "\n" +
                "<script type=\"text/html\" id=\"employee-go-schedule-action\">\n" +
                "    <a target=\"_blank\" class=\"icon icon-blue-info action\" title=\"");
            output.Write(StudyFlowI18N.WorkerSchedule);
            output.Write(
                "\" \n" +
                "        data-bind=\"attr: {href: '");
            // The link opens the Monitoring controller's Index in a new window. For example, a row
            // with ID 12 appends "?EmployeeFullName=" plus the full name and
            // "&ConcreteEmployeeId=12".
            output.Write(Url.Action("Index", "Monitoring"));
            output.Write(
                "?EmployeeFullName=' + $data.FullName() + '&ConcreteEmployeeId=' + $data.EmployeeId() }\"></a>\n" +
                "</script>");
        }
    }
}
