#pragma warning disable 1591

namespace Calvanex.Monitoring.Views.ProfileArchive {
    using Calvanex.UI.Helpers;

    public class ProfileResultInfoUserControl : System.Web.Mvc.ViewUserControl {
        static ProfileResultInfoUserControl() {
        }

        public ProfileResultInfoUserControl() {
            this.AppRelativeVirtualPath = "~/Views/ProfileArchive/ProfileResultInfo.ascx";
            if (!@__initialized) {
                @__initialized = true;
            }
        }
        private static object @__stringResource;
        private static bool @__initialized;
        private static int @__autoHandlers;

        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control @parameterContainer) {
            @__output.Write("<style>\n    a.inline {\n        display: inline-block;\n        padding-top: 11px;\n    }\n</style>\n\n<script id=\"passed-content\" type=\"text/html\">\n    <!-- ko if: IsPassed -->");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Passed);
            @__output.Write("\n    <!-- /ko -->\n\n    <!-- ko ifnot: IsPassed -->");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Failed);
            @__output.Write("\n    <!-- /ko -->\n</script>\n<script type=\"text/javascript\">\n    $(function () {\n        var employeeInfoViewModel = {\n            EmployeeFullName: ko.observable(),\n            EmployeeSnils: ko.observable(),\n            ProfileName: ko.observable(),\n            ExamType: ko.observable(),\n            CompanyName: ko.observable(),\n            AppointmentNames: ko.observable(),\n            ShowStudyTime: ko.observable(),\n            EmployeeStudyTime: ko.observable()\n        };\n\n        var protocolInfoViewModel = {\n            ProtocolPath: ko.observable(),\n            ProtocolShortFileName: ko.observable(),\n            HasProtocolPath: ko.observable(false),\n            ProtocolNumber: ko.observable(),\n            ProfileResultId: ko.observable(0),\n            ProfileResult: null\n        };\n\n        var employeeInfoElement = $('#employee-info');\n        employeeInfoElement.data('employeeInfoViewModel', employeeInfoViewModel);\n        ko.applyBindings(employeeInfoViewModel, employeeInfoElement[0]);\n\n        var protocolInfoElement = $('#protocol-info');\n        protocolInfoElement.data('protocolInfoViewModel', protocolInfoViewModel);\n        ko.applyBindings(protocolInfoViewModel, protocolInfoElement[0]);\n\n        var isSetProtocolNumberStarted = false;\n\n        $('#profile-results-dialog').olimpdialog({\n            autoOpen: false,\n            draggable: false,\n            resizable: false,\n            modal: true,\n            width: '60%',\n            title: '");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.ResultsProfile);
            @__output.Write("',\n            buttons: {\n                '");
            @__output.Write(Calvanex.I18N.PlatformShared.Save);
            @__output.Write("': function() {\n                    if (isSetProtocolNumberStarted)\n                        return;\n\n                    isSetProtocolNumberStarted = true;\n\n                    var vm = $('#protocol-info').data('protocolInfoViewModel');\n\n                    var request = new FormData();\n                    var protocolNumber = vm.ProtocolNumber();\n\n                    request.append('ProfileResultId', vm.ProfileResultId());\n                    request.append('ProtocolNumber', protocolNumber);\n\n                    if (!vm.HasProtocolPath()) {\n                        var protocolFileElement = $('#protocol-file')[0];\n                        if (protocolFileElement.files.length > 0) {\n                            request.append('Protocol', protocolFileElement.files[0]);\n                        }\n                    }\n\n                    var dialogWindow = $(this);\n\n                    $.ajax({\n                        url: '");
            @__output.Write(Url.Action("SetProtocol", "ProfileResult"));
            @__output.Write("',\n                        data: request,\n                        type: 'POST',\n                        contentType: false,\n                        processData: false,\n                        global: false,\n                        success: function(response) {\n                            isSetProtocolNumberStarted = false;\n\n                            if (response.Success) {\n                                vm.ProfileResult.ProtocolPath(response.ProtocolPath);\n                                vm.ProfileResult.ProtocolNumber(response.ProtocolNumber);\n                                vm.ProfileResult.RenderProtocolLink(response.HasProtocolPath);\n\n                                $(\"#protocol-file\").val('');\n\n                                $.Calvanex.showSuccess(response.Message);\n\n                                dialogWindow.olimpdialog('close');\n                            } else {\n                                $.Calvanex.showError(response.Message);\n                            }\n                        }\n                    }).fail(function(error) {\n                        isSetProtocolNumberStarted = false;\n\n                        $.Calvanex.showError(error);\n                    });\n                },\n                '");
            @__output.Write(Calvanex.I18N.PlatformShared.Cancel);
            @__output.Write("': function() {\n                    $(\"#protocol-file\").val('');\n                    $(this).olimpdialog('close');\n                }\n            }\n        });\n\n        var isRemoveProtocolFileStarted = false;\n\n        $('#remove-protocol-file-button').on('click', function (e) {\n            e.preventDefault();\n            if (!window.confirm('");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.ConfirmDeleteProtocolFileMessage);
            @__output.Write("')) {\n                return;\n            }\n\n            if (isRemoveProtocolFileStarted)\n                return;\n\n            isRemoveProtocolFileStarted = true;\n\n            $(\"#protocol-file\").val('');\n\n            var vm = $('#protocol-info').data('protocolInfoViewModel');\n            var request = { profileResultId: vm.ProfileResultId() };\n\n            $.post('");
            @__output.Write(Url.Action("RemoveProtocolFile", "ProfileResult"));
            @__output.Write("', request, function (response) {\n                isRemoveProtocolFileStarted = false;\n\n                if (response.Success) {\n                    vm.ProtocolPath('');\n                    vm.ProtocolShortFileName('');\n                    vm.HasProtocolPath(false);\n                    vm.ProfileResult.ProtocolPath('');\n                    vm.ProfileResult.ProtocolNumber(response.ProtocolNumber);\n                    vm.ProfileResult.RenderProtocolLink(false);\n                    $.Calvanex.showSuccess(response.Message);\n                } else {\n                    $.Calvanex.showError(response.Message);\n                }\n\n                $('#profile-results-dialog').olimpdialog('close');\n            }, 'json').fail(function (error) {\n                isRemoveProtocolFileStarted = false;\n\n                $.Calvanex.showError(error);\n            });\n        });\n\n        window.showProfileResults = function (profileResultViewModel) {\n            var profileResult = profileResultViewModel;\n            var profileResultId = profileResultViewModel.Id();\n\n            $.post('");
            @__output.Write(Url.Action("GetCoursesAndEvents", "ProfileResult"));
            @__output.Write("', { ProfileResultId: profileResultId }, function (json) {\n                var employeeInfoViewModel = $('#employee-info').data('employeeInfoViewModel');\n                employeeInfoViewModel.EmployeeFullName(json.employeeFullName);\n                employeeInfoViewModel.EmployeeSnils(json.employeeSnils);\n                employeeInfoViewModel.ProfileName(json.profileName);\n                employeeInfoViewModel.ExamType(json.examType);\n                employeeInfoViewModel.CompanyName(json.companyName);\n                employeeInfoViewModel.AppointmentNames(json.appointmentNames);\n                employeeInfoViewModel.ShowStudyTime(json.showStudyTime);\n                employeeInfoViewModel.EmployeeStudyTime(json.totalStudyTime);\n\n                var protocolInfoViewModel = $('#protocol-info').data('protocolInfoViewModel');\n\n                protocolInfoViewModel.ProfileResultId(profileResultId);\n                protocolInfoViewModel.ProtocolPath(json.protocolPath);\n                protocolInfoViewModel.ProtocolShortFileName(json.protocolShortFileName);\n                protocolInfoViewModel.ProtocolNumber(json.protocolNumber);\n                protocolInfoViewModel.ProfileResult = profileResult;\n\n                if (json.protocolPath) {\n                    protocolInfoViewModel.HasProtocolPath(true);\n                } else {\n                    protocolInfoViewModel.HasProtocolPath(false);\n                }\n\n                if (!json.allowFinishProfiles) {\n                    $($('#profile-results-dialog').data().uiOlimpdialog.uiDialogButtonPane.children()[0]).hide();\n                    $('#protocol-info').hide();\n                }\n\n                $('#courses-table').data('viewModel').setRows(json.courses);\n                $('#additional-event-table').data('viewModel').setRows(json.events);\n                $('#profile-results-dialog').olimpdialog('open');\n            }, 'json');\n        };\n        $('#protocol-file').on('change', function () {\n            var message = $('#file-is-empty');\n            message.hide();\n\n            var protocolFileElement = $('#protocol-file')[0];\n\n            var request = new FormData();\n\n            if (protocolFileElement.files.length > 0 && protocolFileElement.files[0].size == 0)\n                message.show();\n        });\n\n        $('#clear-file').on('click', function () {\n            $('#protocol-file').val('');\n            $('#file-is-empty').hide();\n        });\n    })\n</script>\n\n<div id=\"profile-results-dialog\" title=\"");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.ResultsProfile);
            @__output.Write("\" class=\"hide-elements\">\n    <div id=\"employee-info\">\n        <h1 data-bind=\"text: ProfileName\"></h1>\n        <div class=\"block\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th>");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.FIO);
            @__output.Write("</th>\n                    <td data-bind=\"text: EmployeeFullName\"></td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.Company);
            @__output.Write("</th>\n                    <td data-bind=\"text: CompanyName\"></td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.Appointment);
            @__output.Write("</th>\n                    <td data-bind=\"html: AppointmentNames\"></td>\n                <tr data-bind=\"css: { last: !ShowStudyTime() }\">\n                    <th>");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.Snils);
            @__output.Write("</th>\n                    <td data-bind=\"text: EmployeeSnils\"></td>\n                </tr>\n                <!-- ko if: ShowStudyTime -->\n                <tr class=\"last\">\n                    <th>");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.StudyTime);
            @__output.Write("</th>\n                    <td data-bind=\"text: EmployeeStudyTime\"></td>\n                </tr>\n                <!-- /ko -->\n            </table>\n        </div>\n    </div>\n    \n    <h1 class=\"title\" style=\"margin-top: 15px\">");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.Courses);
            @__output.Write("</h1>\n    <div class=\"block\">\n        ");

            var columns = new System.Collections.Generic.List<Calvanex.UI.Helpers.ColumnOptions>
            {
                new Calvanex.UI.Helpers.ColumnOptions("CourseName", Calvanex.I18N.Calvanex.ProfileArchive.CourseName),
                new Calvanex.UI.Helpers.ColumnOptions("Date", Calvanex.I18N.Calvanex.ProfileArchive.DatePassed),
                new Calvanex.UI.Helpers.ColumnOptions("IsPassed", Calvanex.I18N.Calvanex.ProfileArchive.IsPassed) { TemplateId = "passed-content" },
                new Calvanex.UI.Helpers.ColumnOptions("MistakesCount", Calvanex.I18N.Calvanex.ProfileArchive.MistakesCount),
            };

            if (JALNOTIX.Core.Properties.Settings.Default.EnableUserTracking)
            {
                columns.Add(new Calvanex.UI.Helpers.ColumnOptions("StudyTime", Calvanex.I18N.Calvanex.ProfileArchive.StudyTime));
            }

            Html.Table(new Calvanex.UI.Helpers.TableOptions
                    {
                        OmitTemplates = true,
                        DeferredInitializationScriptRendering = true,
                        Sorting = false,
                        Paging = false,
                        Columns = columns.ToArray()
                    },
                    new { id = "courses-table" });

            @__output.Write("</div>\n\n    <h1 class=\"title\">");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.AdditionalEvents);
            @__output.Write("</h1>\n    <div class=\"block\">\n        ");

            Html.Table(new Calvanex.UI.Helpers.TableOptions
                {
                    OmitTemplates = true,
                    DeferredInitializationScriptRendering = true,
                    Sorting = false,
                    Paging = false,
                    Columns = new[]
                    {
                        new Calvanex.UI.Helpers.ColumnOptions("AdditionalEventName", Calvanex.I18N.Calvanex.ProfileArchive.AdditionalEventName),
                        new Calvanex.UI.Helpers.ColumnOptions("Timestamp", Calvanex.I18N.Calvanex.ProfileArchive.DatePassed),
                        new Calvanex.UI.Helpers.ColumnOptions("IsPassed", Calvanex.I18N.Calvanex.ProfileArchive.IsPassed) { TemplateId = "passed-content" }
                    }
                },
                new { id = "additional-event-table" });

            @__output.Write("</div>\n    \n    <div id=\"protocol-info\">\n        <h1 class=\"title\">");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Protocol);
            @__output.Write("</h1>\n\n        <div class=\"block last-block\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th> ");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.ProtocolFileTitle);
            @__output.Write(" </th>\n                    <td>\n                        <span data-bind=\"text: ProtocolShortFileName, visible: HasProtocolPath\" style=\"margin-right: 10px;\"></span>\n\n                        <a class=\"icon icon-download action inline\" \r\n                           data-bind=\"attr: { href: ProtocolPath }, visible: HasProtocolPath\"\r\n                           style=\"margin-right: 5px;\"\r\n                           title=\"");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.DownloadProtocolFile);
            @__output.Write("\"></a>\n        \n                        <a id=\"remove-protocol-file-button\" \r\n                           class=\"icon icon-delete-active action inline\" \r\n                           href=\"#\" \r\n                           data-bind=\"visible: HasProtocolPath\"\r\n                           title=\"");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.RemoveProtocolFile);
            @__output.Write("\"></a>\n                        \n                        <div style=\"display: flex;\">\n                            <input id=\"protocol-file\" \r\n                                   name=\"Protocol\" \r\n                                   style=\"width: 100%;\" \r\n                                   type=\"file\" \r\n                                   value=\"\" \r\n                                   data-bind=\"visible: HasProtocolPath() === false\"\r\n                                   accept=\".doc,.docx,.xls,.xlsx,.pdf,.gif,.jpg,.jpeg,.png,.txt\">\n                            <div  id=\"clear-file\" class=\"cross-vector-clear-icon-1 clear-input-button-1\" data-bind=\"visible: HasProtocolPath() === false\"></div>\n                        </div>\n                        <div id=\"file-is-empty\" style=\"color: #cc3333; font-size:13px; display: none;\">");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.EmptyFileWontBeLoaded);
            @__output.Write("</div>\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <th> ");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.ProtocolNumber);
            @__output.Write(" </th>\n                    <td>\n                        <input type=\"text\" data-bind=\"value: ProtocolNumber\" style=\"width: 100%\"/>\n                    </td>\n                </tr>\n            </table>\n        </div>\n    </div>\n</div>\n\n");
            Html.TableInitializationScript("courses-table");
            Html.TableInitializationScript("additional-event-table");
            @__output.Write("<script type=\"text/html\" id=\"profile-result-info\">\n    <a href=\"#\" class=\"icon icon-stats action\" title=\"");
            @__output.Write(Calvanex.I18N.Calvanex.ProfileArchive.ResultsProfile);
            @__output.Write("\" data-bind=\"click: function () { showProfileResults($data); }\"></a>\n</script>");
        }

        private void @__BuildControlTree(global::Calvanex.Monitoring.Views.ProfileArchive.ProfileResultInfoUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__RenderTree));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
