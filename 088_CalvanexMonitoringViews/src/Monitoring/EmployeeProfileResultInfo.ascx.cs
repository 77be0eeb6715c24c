/*
 * Renders a monitoring fragment for a MonitoringIndexViewModel: three hidden dialogs (profile
 * results with course and additional-event tables, a finish-profile form, and preparation results
 * with a QR digital-ID dialog) plus the jQuery and knockout script that drives them.
 * FrameworkInitialize builds the control tree, which registers __RenderTree as the render
 * delegate, so all output is written when the control renders. That output is literal HTML and
 * script interleaved with localized I18N strings, Url.Action links and fragments chosen by the
 * model flags AllowFinishProfiles, AllowShiftProfiles, IsEmpDynamicIdQrEnabled and
 * AllowViewCourses. On the client, a row action calls window.showProfileResults, which fills the
 * hidden form fields and tables from a POST and opens the results dialog. From that dialog, events
 * can be passed, or a finish dialog can post FormData to ProfileResult/Post.
 */
namespace Calvanex.Monitoring.Views.Monitoring {
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.Monitoring.ViewModels;
    using Calvanex.UI.Helpers;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Web;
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
    
    /// <summary>
    /// Typed on MonitoringIndexViewModel, so every Model access below reads that view model's flags
    /// and ResultTypes list.
    /// </summary>
    public class EmployeeProfileResultInfoUserControl : CalvanexViewUserControl<MonitoringIndexViewModel> {
        
        /// <summary>
        /// Static, so it is shared by every instance in the AppDomain; the constructor sets it on
        /// the first construction.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, shared by all instances rather than held per
        /// control.
        /// </summary>
        private static int __autoHandlers;
        
        public EmployeeProfileResultInfoUserControl() {
            // Gives the control its app-relative .ascx path; the base control uses it to resolve
            // relative paths.
            this.AppRelativeVirtualPath = "~/Views/Monitoring/EmployeeProfileResultInfo.ascx";
            // The check-then-set runs on every construction, but the flag only changes from false
            // to true once.
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the current request's HttpApplication through Context.
        /// </summary>
        protected HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile; the cast throws InvalidCastException if the
        /// configured profile is another type.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Render delegate that writes the whole fragment in strict sequence: templates, script,
        /// dialog markup, then the deferred table initialization scripts. Moving a Write or helper
        /// call moves its markup, and the script depends on element ids created here.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // Lambda parameter "m", used later to build the expression m => m.ResultTypes for
            // DropDownListFor in the finish dialog.
            ParameterExpression modelParameter = System.Linq.Expressions.Expression.Parameter(typeof(MonitoringIndexViewModel), "m");
            Html.RenderPartial("CatalogueTemplates_doT");
            // The passed-event template is used by the IsPassed column of the additional-event
            // table. Knockout renders a checked checkbox when IsPassed is true and an unchecked
            // one otherwise. Both carry name AdditionalEvents and the event id as value, so
            // serializing the form posts the ids of the checked rows.
            __output.Write("<script id=\"passed-event\" type=\"text/html\">\r\n    <!-- ko if: IsPassed -->\r\n        <input type=\"checkbox\" name=\"AdditionalEvents\" ");
            // When finishing profiles is not allowed, both checkbox variants are emitted disabled,
            // so the event rows become read-only.
            if ((Model.AllowFinishProfiles == false)) {
                __output.Write("disabled=\"disabled\"");
            }
            // The second branch repeats the same disabled rule for the unchecked variant, keeping
            // the two states consistent.
            __output.Write(" checked=\"checked\" data-bind=\"value: AdditionalEventId\"/>\r\n    <!-- /ko -->\r\n\r\n    <!-- ko ifnot: IsPassed -->\r\n        <input type=\"checkbox\" name=\"AdditionalEvents\" ");
            if ((Model.AllowFinishProfiles == false)) {
                __output.Write("disabled=\"disabled\"");
            }
            // datetimeVariousErrorShow toggles the date error text and disables the first button
            // in the finish dialog's pane, which is Save because it is declared first. parseDate
            // needs two digits, any character, two digits, any character and four digits, because
            // the unescaped dot matches anything. It subtracts one from the month for JavaScript's
            // zero-based months and returns null on a mismatch. A single-digit day or month fails
            // the match.
            __output.Write("  data-bind=\"value: AdditionalEventId\"/>\r\n    <!-- /ko --></script>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    var EmployeeIdForQrCode = \"\";\r\n\r\n    function datetimeVariousErrorShow(show, disable) {\r\n        var errorInput = $(\"#finish-datetime-input-error\");\r\n        var submitButton = $(\'#profile-finish-dialog\').data().uiOlimpdialog.uiDialogButtonPane.children()[0];\r\n\r\n        if (show) {\r\n            errorInput.show();\r\n        } else {\r\n            errorInput.hide();\r\n        }\r\n\r\n        if (disable) {\r\n            $(submitButton).attr(\"disabled\", true);\r\n            $(submitButton).css(\"cursor\", \"default\");\r\n            $(submitButton).addClass(\'calvanex-button-disabled\');\r\n        } else {\r\n            $(submitButton).attr(\"disabled\", false);\r\n            $(submitButton).css(\"cursor\", \"pointer\");\r\n            $(submitButton).removeClass(\'calvanex-button-disabled\');\r\n        }\r\n    }\r\n\r\n    function datetimeErrorShow() {\r\n        datetimeVariousErrorShow(true, true);\r\n    }\r\n\r\n    function datetimeErrorHide() {\r\n        datetimeVariousErrorShow(false, false);\r\n    }\r\n\r\n    function parseDate(str) {\r\n        var m = str.match(/^(\\d{2}).(\\d{2}).(\\d{4})$/);\r\n        return (m) ? new Date(m[3], m[2] - 1, m[1]) : null;\r\n    }\r\n\r\n    function showPreparationResults(employeeId) {\r\n        $.post(\'");
            // Server-resolved URL of the GetCourseTable action in the Prepare area; the script
            // appends employeeId and showMode=true to it.
            __output.Write(Url.Action("GetCourseTable", new { Controller = "StHome", Area = "Prepare" }));
            // showPreparationResults fills the header observables from rows[0], so the response is
            // expected to have at least one row. It remembers employeeId in EmployeeIdForQrCode
            // for the later "get digital ID" link, loads the table and opens the dialog.
            // generateQrCode begins here and posts to the GetQRCode action.
            __output.Write("\' + \'?employeeId=\' + employeeId + \'&showMode=true\', function (response) {\r\n            var employePrepareResultInfoViewModel = $(\'#employe-prepare-result-info\').data(\'employePrepareResultInfoViewModel\');\r\n            employePrepareResultInfoViewModel.EmployeeFullName(response.rows[0].EmployeeFullName);\r\n            employePrepareResultInfoViewModel.EmployeeSnils(response.rows[0].EmployeeSnils)\r\n            employePrepareResultInfoViewModel.CompanyName(response.rows[0].CompanyName);\r\n            employePrepareResultInfoViewModel.AppointmentNames(response.rows[0].AppointmentName);\r\n            employePrepareResultInfoViewModel.GroupName(response.rows[0].GroupName);\r\n            employePrepareResultInfoViewModel.DoNotInheritIndirectProfiles(response.rows[0].DoNotInheritIndirectProfiles);\r\n            EmployeeIdForQrCode = employeeId;\r\n            $(\'#preparation-results-table\').data(\'viewModel\').setRows(response);\r\n            $(\'#preparation-results-table-dialog\').olimpdialog(\'open\');\r\n        }, \'json\');\r\n    }\r\n\r\n    function generateQrCode(employeeId) {\r\n        $.post(\'");
            __output.Write(Url.Action("GetQRCode", new { Controller = "StHome", Area = "Prepare" }));
            // On response.error, generateQrCode shows it and stops. Otherwise it writes the name,
            // empties the QR container so codes do not pile up, and points the print link at
            // PrintQrCode with the same employeeId.
            __output.Write("\' + \'?employeeId=\' + employeeId, function (response) {\r\n            if (response.error) {\r\n                $.Calvanex.showError(response.error);\r\n                return;\r\n            }\r\n\r\n            $(\'#employee-full-name\').text(response.employeeFullName);\r\n\r\n            var qrCode = $(\'#qrcode\');\r\n            qrCode.empty();\r\n\r\n            var baseUrl = \"");
            __output.Write(Url.Action("PrintQrCode", "StHome", new { Area = "Prepare" }));
            // A blank company or appointment becomes '-'. The appointment is inserted with html(),
            // so markup in it is rendered. Without a passed attempt, a localized message replaces
            // the code and the captions are hidden.
            __output.Write("\";\r\n            var printLink = baseUrl + \'?employeeId=\' + employeeId;\r\n            $(\'#print-link\').attr(\'href\', printLink);\r\n            $(\".qrCodeCaption\").show();\r\n\r\n            if (response.companyName.trim() === \'\')\r\n                response.companyName = \'-\';\r\n            if (response.appointmentName.trim() === \'\')\r\n                response.appointmentName = \'-\';\r\n            $(\'#company-name-qrcode\').text(response.companyName);\r\n            $(\'#appointment-name-qrcode\').html(response.appointmentName);\r\n\r\n            if (response.ThereArentPassedAttempts) {\r\n                qrCode.append(\"<span>");
            __output.Write(I18N.Calvanex.Prepare.ThereArentPassedAttempts);
            // Otherwise the static code is drawn into #qrcode at 350×350 pixels with
            // error-correction level M.
            __output.Write("</span>\");\r\n                $(\".qrCodeCaption\").hide();\r\n            }\r\n            else {\r\n                new QRCode(qrCode[0], {\r\n                    text: response.qrCode,\r\n                    width: 350,\r\n                    height: 350,\r\n                    colorDark: \"#000000\",\r\n                    colorLight: \"#ffffff\",\r\n                    correctLevel: QRCode.CorrectLevel.M\r\n                });\r\n            ");
            // The dynamic QR call is emitted only when IsEmpDynamicIdQrEnabled. The #dynamicQr
            // element it targets is rendered under the same flag further down, so the two stay in
            // step.
            if (Model.IsEmpDynamicIdQrEnabled) {
                __output.Write(" \r\n                new QRCode(document.getElementById(\"dynamicQr\"), {\r\n                    text: response.dynamicQrCode,\r\n                    width: 350,\r\n                    height: 350,\r\n                    colorDark: \"#000000\",\r\n                    colorLight: \"#ffffff\",\r\n                    correctLevel: QRCode.CorrectLevel.M\r\n                });\r\n            ");
            }
            // The toggle swaps the icon classes. On show, it tints the cell and inserts a new row
            // with one full-width cell after the clicked row. The container id separates
            // unscheduled profiles: ProfileId 7 gives "unscheduled-profile-7" when ExamType is
            // "Unscheduled", otherwise "profile-7".
            __output.Write("\r\n            }\r\n            $(\'#qr-code-dialog\').olimpdialog(\'open\');\r\n        }, \'json\');\r\n     }\r\n\r\n    function showOrHidePreparationResultCoursesByProfile(data, event) {\r\n        var button = $(event.target),\r\n            parentTd = button.closest(\'td\')[0];\r\n\r\n        if (button.hasClass(\'icon-show-tree\')) {\r\n            button.removeClass(\"icon-show-tree\");\r\n\r\n            button.addClass(\"icon-hide-tree\");\r\n\r\n            $(parentTd).css(\'background-color\', \'#f0f3f8\');\r\n\r\n            var cell = $(\'<td colspan=\"100%\">\').appendTo($(\'<tr class=\"odd\">\').insertAfter($(button.closest(\'tr\')[0]))),\r\n                profileId = data.ProfileId(),\r\n                employeeId = data.EmployeeId(),\r\n                profileDomElementId = data.ExamType() !== \"Unscheduled\" ? \"profile-\" + profileId : \"unscheduled-profile-\" + profileId;\r\n\r\n            $.post(\"");
            __output.Write(Url.Action("GetTree", new { Controller = "StHome", Area = "Prepare", RenderForMonitoring = "true" }));
            // The GetTree response HTML is appended inside the new cell first. Only then is
            // GetCourse requested, because MaterialsTree needs the element with that id to exist.
            __output.Write("\", {EmployeeId: employeeId, ProfileId: profileId, IsPreliminaryScormExamPassed: false}, function(response) {\r\n                $(\'<div id=\"\' + profileDomElementId + \'\">\').html(response).appendTo(cell);\r\n\r\n                var selectorProfileId = profileDomElementId,\r\n                    jquerySelectorProfileId = \'#\' + selectorProfileId,\r\n                    element = $(jquerySelectorProfileId),\r\n                    viewModel = null;\r\n\r\n                $.post(\"");
            __output.Write(Url.Action("GetCourse", new { Controller = "StHome", Area = "Prepare", RenderForMonitoring = "true" }));
            // Builds a MaterialsTree over the returned JSON with the doT engine, no checkboxes and
            // preparation statistics enabled. The empty-list message is localized.
            __output.Write("\", { EmployeeId: employeeId, ProfileId: profileId, IsPreliminaryScormExamPassed: false, IsSharedIntegration: false }, function (json) {\r\n                    viewModel = new MaterialsTree(element, json,\r\n                    {\r\n                        id: selectorProfileId,\r\n                        templateEngine: \'doTEngine\',\r\n                        checkboxes: false,\r\n                        requiredRenderPreparationStatistics: true,\r\n                        emptyMessage: \'");
            __output.Write(I18N.Calvanex.Monitoring.NoCoursesInProfile);
            // The tree view model is stored on the element and bound with knockout. On hide, the
            // inserted row right after the button's row is removed. The document-ready block then
            // creates the two header view models and stores them with .data, so showProfileResults
            // and showPreparationResults can fetch them later. The datepicker mirrors its value
            // into the hidden FinishDateTime field through altField. Typed input is accepted only
            // when the datepicker echoes the same text back, so a day that rolls over into the
            // next month shows the error.
            __output.Write("\'\r\n                    });\r\n\r\n                    element.data(\'viewModel\', viewModel);\r\n                    ko.applyBindings(viewModel, element[0]);\r\n                }, \'json\');\r\n            });\r\n        } else if (button.hasClass(\'icon-hide-tree\')) {\r\n            button.removeClass(\"icon-hide-tree\");\r\n            button.addClass(\"icon-show-tree\");\r\n            $(parentTd).css(\'background-color\', \'\');\r\n            button.closest(\'tr\').next().remove();\r\n        }\r\n    }\r\n\r\n    $(function() {\r\n        var employeeProfileInfoViewModel = {\r\n            EmployeeFullName: ko.observable(),\r\n            ProfileName: ko.observable()\r\n        };\r\n\r\n        $(\'#employee-profile-info\').data(\'employeeProfileInfoViewModel\', employeeProfileInfoViewModel);\r\n\r\n        ko.applyBindings(employeeProfileInfoViewModel, $(\'#employee-profile-info\')[0]);\r\n\r\n        var employePrepareResultInfoViewModel = {\r\n            EmployeeFullName: ko.observable(),\r\n            CompanyName: ko.observable(),\r\n            AppointmentNames: ko.observable(),\r\n            GroupName: ko.observable(),\r\n            EmployeeSnils: ko.observable(),\r\n            DoNotInheritIndirectProfiles: ko.observable()\r\n        };\r\n\r\n        $(\'#employe-prepare-result-info\').data(\'employePrepareResultInfoViewModel\', employePrepareResultInfoViewModel);\r\n\r\n        ko.applyBindings(employePrepareResultInfoViewModel, $(\'#employe-prepare-result-info\')[0]);\r\n\r\n        $(\"#finish-datetime\").datepicker({\r\n            altField: \'#FinishDateTime\',\r\n            dateFormat: \"dd.mm.yy\",\r\n            changeMonth: true,\r\n            changeYear: true,\r\n            defaultDate: new Date(),\r\n            onSelect: function(dateText) {\r\n                $(\'#finish-datetime-input\').val(dateText);\r\n                datetimeErrorHide();\r\n            }\r\n        });\r\n\r\n        $(\'#finish-datetime-input\').on(\'input\', function() {\r\n            var date = $(this).val();\r\n\r\n            if (parseDate(date)) {\r\n                $(\'#finish-datetime\').datepicker(\'setDate\', date);\r\n\r\n                if ($(\'#finish-datetime\').val() === date)\r\n                    datetimeErrorHide();\r\n                else\r\n                    datetimeErrorShow();\r\n            } else {\r\n                datetimeErrorShow();\r\n            }\r\n        });\r\n\r\n        $(\'#protocol-file-4-finish-single-profile-result\').on(\'change\', function () {\r\n            isFileEmpty(\'#protocol-file-4-finish-single-profile-result\', \'#file-is-empty\');\r\n        });\r\n\r\n        $(\'#clear-file\').on(\'click\', function () {\r\n            clearInput(\'#protocol-file-4-finish-single-profile-result\', \'#file-is-empty\');\r\n        });\r\n\r\n        $(\'#profile-finish-dialog\').olimpdialog({\r\n            autoOpen: false,\r\n            draggable: false,\r\n            resizable: false,\r\n            modal: true,\r\n            width: 467,\r\n            title: \'");
            __output.Write(I18N.Calvanex.Monitoring.ChooseFinishDate);
            // Closing the finish dialog clears the file and protocol-number inputs, so the next
            // open starts empty.
            __output.Write("\',\r\n            onClose: function () {\r\n                $(\"#protocol-file-4-finish-single-profile-result\").val(\'\');\r\n                $(\"#protocol-number-4-finish-single-profile-result\").val(\'\');\r\n            },\r\n            buttons: {\r\n                \'");
            __output.Write(I18N.PlatformShared.Save);
            // Save builds multipart FormData. The file is added only if one was chosen, and
            // ProtocolNumber is always added. Every field of the results-dialog form is copied in
            // (the hidden ids, FinishDateTime and the checked AdditionalEvents), because the
            // finish dialog sits outside that form. IsPassed is sent only while the result
            // drop-down is enabled, as the comparison of its value with 'true'.
            __output.Write("\': function () {\r\n                    var request = new FormData();\r\n\r\n                    var protocolFileElement = $(\'#protocol-file-4-finish-single-profile-result\')[0];\r\n                    if (protocolFileElement.files.length > 0) {\r\n                        request.append(\'Protocol\', protocolFileElement.files[0]);\r\n                    }\r\n\r\n                    request.append(\'ProtocolNumber\', $(\'#protocol-number-4-finish-single-profile-result\').val());\r\n\r\n                    var formParams = $(\"#profile-results-dialog form\").serializeArray();\r\n                    $.each(formParams, function (i, e) {\r\n                        request.append(e.name, e.value);\r\n                    });\r\n\r\n                    if (!$(\'#result-type-4-finish-single-profile-result\').prop(\'disabled\'))\r\n                        request.append(\'IsPassed\', $(\'#result-type-4-finish-single-profile-result\').val() === \'true\');\r\n\r\n                    $.ajax({\r\n                        url: \'");
            __output.Write(Url.Action("Post", "ProfileResult"));
            // contentType and processData are false so jQuery sends the FormData unchanged with
            // its multipart boundary. global: false skips global ajax handlers.
            __output.Write("\',\r\n                        data: request,\r\n                        type: \'POST\',\r\n                        contentType: false,\r\n                        processData: false,\r\n                        global: false,\r\n                        success: function () {\r\n                            $(\'#search-results\').data(\'viewModel\').reload();\r\n                            $(\'#profile-finish-dialog\').olimpdialog(\'close\');\r\n                            $(\'#profile-results-dialog\').olimpdialog(\'close\');\r\n                            $.Calvanex.showSuccess(\'");
            __output.Write(I18N.Calvanex.Monitoring.ProfileFinished);
            // On success, the search results are reloaded and both dialogs are closed. On failure,
            // the raw response text is shown.
            __output.Write("\');\r\n                        }\r\n                    }).fail(function (r) {\r\n                        $.Calvanex.showError(r.responseText);\r\n                    });\r\n                },\r\n                \'");
            __output.Write(I18N.PlatformShared.Cancel);
            // The Cancel button only closes the dialog; the inputs are cleared by onClose.
            __output.Write("\': function () {\r\n                    $(this).olimpdialog(\'close\');\r\n                }\r\n            }\r\n        });\r\n\r\n        $(\'#qr-code-dialog\').olimpdialog({\r\n            autoOpen: false,\r\n            draggable: false,\r\n            resizable: false,\r\n            modal: true,\r\n            width: ");
            // The QR dialog is 540 pixels wide with only the static code and 800 when the dynamic
            // code is also shown.
            __output.Write(((Model.IsEmpDynamicIdQrEnabled == false) ? 540 : 800));
            __output.Write(",\r\n            fixedHeight: 0.7,\r\n            title: \'");
            __output.Write(I18N.Calvanex.Monitoring.DigitalId);
            __output.Write("\',\r\n            onClose: function () {\r\n                $(\'#qrcode\').text(\'\');\r\n                $(\'#dynamicQr\').text(\'\');\r\n            },\r\n            buttons: {\r\n                \'");
            __output.Write(I18N.PlatformShared.Close);
            // Closing empties both QR containers, so the next QRCode call draws into a clean
            // element. Opening blurs the print link so it does not start focused.
            __output.Write("\': function () {\r\n                    $(this).olimpdialog(\'close\');\r\n                }\r\n            },\r\n            onOpen: function () {\r\n                $(\"#print-link\").trigger(\"blur\");\r\n            }\r\n        });\r\n\r\n        $(\'#profile-results-dialog\').olimpdialog({\r\n            autoOpen: false,\r\n            draggable: false,\r\n            resizable: false,\r\n            modal: true,\r\n            width: \'60%\',\r\n            title: \'");
            __output.Write(I18N.Calvanex.Monitoring.ProfileResults);
            // Opens the buttons object of the results dialog; its entries depend on the permission
            // check below.
            __output.Write("\',\r\n            buttons: {\r\n                ");
            // The Pass events and Finish profile buttons are emitted only when both
            // AllowFinishProfiles and AllowShiftProfiles are true; Close is always emitted.
            if ((Model.AllowFinishProfiles && Model.AllowShiftProfiles)) {
                __output.Write("\r\n                    \'");
                __output.Write(I18N.Calvanex.Monitoring.PassEvents);
                __output.Write("\': {\r\n                        text: \'");
                __output.Write(I18N.Calvanex.Monitoring.PassEvents);
                // The Pass events button has the id pass-event-button, so showProfileResults can
                // find it and enable or disable it.
                __output.Write("\',\r\n                        id: \'pass-event-button\',\r\n                        click: function() {\r\n                            if (!confirm(\'");
                __output.Write(I18N.Calvanex.Monitoring.ConfirmPassEvents);
                __output.Write("\'))\r\n                                return;\r\n                            $.post(\'");
                __output.Write(Url.Action("MonitoringProfilePassEvents"));
                // After confirmation, the whole results form is posted to
                // MonitoringProfilePassEvents. Only status 'success' counts; anything else shows
                // responce.message.
                __output.Write("\', $(\"#profile-results-dialog form\").serialize(), function (responce) {\r\n                                if (responce.status === \'success\') {\r\n                                    $.Calvanex.showSuccess(\'");
                __output.Write(I18N.Calvanex.Monitoring.EventsUpdated);
                // On success, the search results are reloaded and the event rows are then updated
                // in place without refetching.
                __output.Write("\');\r\n                                    $(\'#search-results\').data(\'viewModel\').reload();\r\n\r\n                                    var checkboxes = $(\'#additional-event-table input\');\r\n                                    var eventTable = $(\'#additional-event-table\').data(\'viewModel\');\r\n                                    var noChanges = \'");
                __output.Write(I18N.Calvanex.Monitoring.HasNotChangedYet);
                // Each checkbox is compared with the snapshot taken when the dialog opened,
                // assuming the checkbox order matches the table rows. A newly checked row gets the
                // hidden FinishDateTime as its Timestamp, and an unchecked row gets the localized
                // "not changed yet" text. For example, snapshot [true,false] and current
                // [true,true] updates only row 1 and makes the snapshot [true,true].
                __output.Write("\';\r\n                                    var finishDate = $(\"#FinishDateTime\").val();\r\n\r\n                                    for (var i = 0; i < checkboxes.length; i++) {\r\n                                        var checkbox = checkboxes[i];\r\n                                        var row = eventTable.rows()[i];\r\n                                        if (!checked[i] && checkbox.checked) {\r\n                                            row.Timestamp(finishDate);\r\n                                            checked[i] = true;\r\n                                        }\r\n\r\n                                        if (!checkbox.checked) {\r\n                                            row.Timestamp(noChanges);\r\n                                            checked[i] = false;\r\n                                        }\r\n                                    };\r\n                                }\r\n                                else {\r\n                                    $.Calvanex.showError(responce.message);\r\n                                }\r\n                            });\r\n                        }\r\n                    },\r\n                    \'");
                __output.Write(I18N.Calvanex.Monitoring.FinishProfile);
                // Finish profile seeds the text input from the hidden FinishDateTime, clears any
                // stale date error and re-enables Save before opening the finish dialog.
                __output.Write("\': function() {\r\n                        $(\'#finish-datetime-input\').val($(\"#FinishDateTime\").val());\r\n                        datetimeErrorHide();\r\n                        $(\'#profile-finish-dialog\').olimpdialog(\'open\');\r\n                    },\r\n                ");
            }
            __output.Write("\r\n                \'");
            __output.Write(I18N.PlatformShared.Close);
            __output.Write("\': function () {\r\n                    $(this).olimpdialog(\'close\');\r\n                }\r\n            }\r\n        });\r\n\r\n        $(\'#preparation-results-table-dialog\').olimpdialog({\r\n            autoOpen: false,\r\n            draggable: false,\r\n            resizable: false,\r\n            modal: true,\r\n            width: \'70%\',\r\n            fixedHeight: 0.7,\r\n            title: \'");
            __output.Write(I18N.Calvanex.Monitoring.PrepareResults);
            __output.Write("\',\r\n            buttons: {\r\n                \'");
            __output.Write(I18N.PlatformShared.Close);
            // checked lives in the document-ready closure and is shared by showProfileResults,
            // which fills it, and the Pass events handler, which updates it. showProfileResults is
            // assigned to window so the row-action template can call it. It writes the ids into
            // the hidden fields and shows or hides the result row. The drop-down's disabled state
            // is what later decides whether Save sends IsPassed.
            __output.Write("\': function () {\r\n                    $(this).olimpdialog(\'close\');\r\n                }\r\n            }\r\n        });\r\n\r\n        var checked;\r\n        window.showProfileResults = function (employeeId, profileId, examTypeNumber, allowCloseWithUnsatisfactoryResults) {\r\n            $(\'#EmployeeId\').val(employeeId);\r\n            $(\'#ProfileId\').val(profileId);\r\n            $(\'#ExamTypeNumber\').val(examTypeNumber);\r\n\r\n            if (allowCloseWithUnsatisfactoryResults) {\r\n                $(\'#result-type-row\').show();\r\n                $(\'#result-type-4-finish-single-profile-result\').prop(\'disabled\', false);;\r\n            }\r\n            else {\r\n                $(\'#result-type-4-finish-single-profile-result\').prop(\'disabled\', true);;\r\n                $(\'#result-type-row\').hide();\r\n            }\r\n\r\n            $.post(\'");
            __output.Write(Url.Action("GetEmployeeProfileCoursesAndEvents"));
            // Posts the ids to GetEmployeeProfileCoursesAndEvents, sets the header observables and
            // loads the courses and events tables from the JSON.
            __output.Write("\', { EmployeeId: employeeId, ProfileId: profileId, ExamTypeNumber: examTypeNumber }, function(json) {\r\n                var employeeProfileInfoViewModel = $(\'#employee-profile-info\').data(\'employeeProfileInfoViewModel\');\r\n\t\t\t\temployeeProfileInfoViewModel.EmployeeFullName(json.employeeFullName);                \r\n\t\t\t\temployeeProfileInfoViewModel.ProfileName(json.profileName);\r\n                $(\'#courses-table\').data(\'viewModel\').setRows(json.courses);\r\n                $(\'#additional-event-table\').data(\'viewModel\').setRows(json.events);\r\n\r\n                ");
            if ((Model.AllowFinishProfiles && Model.AllowShiftProfiles)) {
                // The Pass events button is disabled and greyed out when the events list is empty,
                // for example 0 rows. It is re-enabled when there is at least one row.
                __output.Write("\r\n                    var eventsExist = json.events.rows.length;\r\n                    var dialog = $(\'#profile-results-dialog\').data(\'ui-olimpdialog\');\r\n                    var $passEventsButton = $(dialog.uiDialogButtonPane).find(\"#pass-event-button\");\r\n                    if ($passEventsButton.length > 0) {\r\n                        $passEventsButton.prop(\"disabled\", !eventsExist);\r\n                        if (eventsExist)\r\n                            $passEventsButton.removeClass(\"calvanex-button-disabled\");\r\n                        else\r\n                            $passEventsButton.addClass(\"calvanex-button-disabled\");\r\n                    }\r\n                ");
            }
            // The checkbox snapshot is taken after setRows and opening, so it reflects the freshly
            // loaded rows. The QR model is bound to the digital-ID link. ko.cleanNode runs first
            // because knockout refuses to apply bindings twice to the same element. GenerateQr
            // reads EmployeeIdForQrCode, so it uses whichever employee showPreparationResults
            // loaded last.
            __output.Write("\r\n\r\n                $(\'#profile-results-dialog\').olimpdialog(\'open\');\r\n                checked = [];\r\n                var checkboxes = $(\'#additional-event-table input\');\r\n                for (var i = 0; i < checkboxes.length; i++) {\r\n                    checked[i] = checkboxes[i].checked;\r\n                }\r\n            }, \'json\');\r\n        };\r\n\r\n        var qrCodemodel = function () {\r\n            var self = this;\r\n            self.GenerateQr = function () {\r\n                generateQrCode(EmployeeIdForQrCode);\r\n            }\r\n        };\r\n\r\n        var model = new qrCodemodel();\r\n        ko.cleanNode(document.getElementById(\'generate-qr-code\'));\r\n        ko.applyBindings(model, document.getElementById(\'generate-qr-code\'));\r\n    });\r\n</script>\r\n\r\n<div id=\"profile-results-dialog\" style=\"display: none\">\r\n    ");
            TableOptions tableOptions;
            ColumnOptions column;
            // Both the Pass events post and the finish Save serialize this form, so every field
            // inside it is sent. Leaving the using block closes the form tag.
            using (Html.BeginForm("BulkPost", "ProfileResult", FormMethod.Post, new {
                        autocomplete = "off"})) {
                // The hidden EmployeeId, ProfileId and ExamTypeNumber are filled by
                // showProfileResults before the dialog opens.
                __output.Write(Html.Hidden("EmployeeId"));
                __output.Write("\r\n        ");
                __output.Write(Html.Hidden("ProfileId"));
                __output.Write("\r\n        ");
                __output.Write(Html.Hidden("ExamTypeNumber"));
                __output.Write("\r\n        ");
                // FinishDateTime is the datepicker's altField, so it carries the chosen finish
                // date into every form serialization.
                __output.Write(Html.Hidden("FinishDateTime"));
                __output.Write("\r\n        \r\n        <div id=\"employee-profile-info\">\r\n            <h1 data-bind=\"text: ProfileName\"></h1>\r\n            <div class=\"block\">\r\n                <table class=\"form-table\">\r\n                    <tr class=\"last\">\r\n                        <th>");
                __output.Write(I18N.Calvanex.Monitoring.FIO);
                __output.Write("</th>\r\n                        <td data-bind=\"text: EmployeeFullName\"></td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n        </div>\r\n        \r\n        <h1>");
                __output.Write(I18N.Calvanex.Monitoring.CourseResults);
                __output.Write("</h1>\r\n        \r\n        <div class=\"block\">\r\n            ");
                // Courses table without templates, sorting or paging. Its initialization script is
                // deferred and emitted near the end, and its rows arrive through setRows in
                // showProfileResults.
                tableOptions = new TableOptions();
                tableOptions.OmitTemplates = true;
                tableOptions.DeferredInitializationScriptRendering = true;
                tableOptions.Sorting = false;
                tableOptions.Paging = false;
                // The three column keys must match the field names in json.courses.
                tableOptions.Columns = new ColumnOptions[] {
                        new ColumnOptions("CourseName", I18N.Calvanex.Monitoring.CourseName, null, true, null),
                        new ColumnOptions("DatePassed", I18N.Calvanex.Monitoring.DateSuccessPassed, null, true, null),
                        new ColumnOptions("LastFinishedDate", I18N.Calvanex.Monitoring.LastFinishedDate, null, true, null)};
                Calvanex.UI.Helpers.TableHelpers.Table(Html, tableOptions, new {
                            id = "courses-table"});
                __output.Write("</div>\r\n\r\n        <h1>");
                __output.Write(I18N.Calvanex.Monitoring.AdditionalEvents);
                __output.Write("</h1>\r\n        \r\n        <div class=\"block last-block\">\r\n            ");
                // The same TableOptions variable is reassigned for each table, so options never
                // leak from one table to the next.
                tableOptions = new TableOptions();
                tableOptions.OmitTemplates = true;
                tableOptions.DeferredInitializationScriptRendering = true;
                tableOptions.Sorting = false;
                tableOptions.Paging = false;
                // The additional-event table has three columns; the first renders the passed-event
                // checkbox template.
                ColumnOptions[] eventColumns = new ColumnOptions[3];

                column = new ColumnOptions("IsPassed", I18N.Calvanex.Monitoring.IsPassed, null, true, null);
                // TemplateId links this column to the script template with id passed-event written
                // at the top.
                column.TemplateId = "passed-event";

                eventColumns[0] = column;
                eventColumns[1] = new ColumnOptions("AdditionalEventName", I18N.Calvanex.Monitoring.AdditionalEventName, null, true, null);
                eventColumns[2] = new ColumnOptions("Timestamp", I18N.Calvanex.Monitoring.AdditionalEventTimestamp, null, true, null);
                // The Timestamp column is the one the Pass events handler rewrites in place.
                tableOptions.Columns = eventColumns;
                Calvanex.UI.Helpers.TableHelpers.Table(Html, tableOptions, new {
                            id = "additional-event-table"});
                __output.Write("</div>\r\n    ");
            }
            // The finish dialog markup lies outside the results form, so its inputs are read by id
            // in Save rather than serialized.
            __output.Write("</div>\r\n\r\n<div id=\"profile-finish-dialog\" style=\"display:none\">\r\n    <table style=\"width: 100%;\">\r\n        <tr>\r\n            <th class=\"normal-text left-text form-table-th\">");
            __output.Write(I18N.Calvanex.Monitoring.FinishTime);
            __output.Write("</th>\r\n            <td class=\"form-table-td\">\r\n                <div id=\"finish-datetime-input-error\" class=\"calvanex-validation-error\" hidden=\"true\">\r\n                    ");
            __output.Write(I18N.Calvanex.Monitoring.FinishTimeAlert);
            __output.Write("\r\n                </div>\r\n                <input id=\"finish-datetime-input\" type=\"text\" style=\"width: 187px;\" />\r\n                    \r\n                <div id=\"finish-datetime\"></div>\r\n            </td>\r\n        </tr>\r\n            \r\n        <tr>\r\n            <th class=\"normal-text left-text form-table-th top-gray-line\">");
            __output.Write(I18N.Calvanex.Monitoring.ProtocolFile);
            // The accept list only filters the file picker. The change and clear handlers use
            // #file-is-empty to warn about an empty file.
            __output.Write("</th>\r\n            <td class=\"form-table-td top-gray-line\">\r\n                <div style=\"display: flex;\">\r\n                    <input id=\"protocol-file-4-finish-single-profile-result\" \r\n                           name=\"Protocol\" \r\n                           type=\"file\" \r\n                           value=\"\" \r\n                           style=\"width: 100%;\" \r\n                           accept=\".doc,.docx,.xls,.xlsx,.pdf,.gif,.jpg,.jpeg,.png,.txt\">\r\n                        <div id=\"clear-file\" class=\"cross-vector-clear-icon clear-input-button\"></div>\r\n                </div>\r\n                <div id=\"file-is-empty\" style=\"color: #cc3333; font-size:13px; display: none;\">");
            __output.Write(I18N.Calvanex.Monitoring.EmptyFileWontBeLoaded);
            __output.Write("</div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n\r\n            </td>\r\n        </tr>\r\n        \r\n        <tr>\r\n            <th class=\"normal-text left-text form-table-th top-gray-line\">");
            __output.Write(I18N.Calvanex.Monitoring.ProtocolNumber);
            __output.Write("</th>\r\n            <td class=\"form-table-td top-gray-line\">\r\n                <input id=\"protocol-number-4-finish-single-profile-result\" \r\n                       name=\"ProtocolNumber\"\r\n                       value=\"\" \r\n                       style=\"width: 100%;\" >\r\n            </td>\r\n        </tr>\r\n        <tr id=\"result-type-row\">\r\n            <th class=\"normal-text left-text form-table-th top-gray-line\">");
            __output.Write(I18N.Calvanex.Report.Result);
            __output.Write("</th>\r\n            <td class=\"form-table-td top-gray-line\">\r\n                ");
            // Builds m => m.ResultTypes by reflection on the getter and renders a select from
            // Model.ResultTypes. The id is overridden so the script can find it and read whether
            // it is disabled and what its value is.
            __output.Write(Html.DropDownListFor(Expression.Lambda<Func<MonitoringIndexViewModel, IEnumerable<SelectListItem>>>(System.Linq.Expressions.Expression.Property(modelParameter, typeof(MonitoringIndexViewModel).GetMethod("get_ResultTypes", (System.Reflection.BindingFlags.Public | (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)))), modelParameter), Model.ResultTypes, new {
                            id = "result-type-4-finish-single-profile-result"}));
                // The tree toggle button in the row template calls the global
                // showOrHidePreparationResultCoursesByProfile with the row data and event. The
                // readiness template shows a bar and a percentage for values of 0 or more, and '-'
                // with no bar for negative values. For example, 40 gives a 40% wide bar, while -1
                // gives '-'.
                __output.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n\r\n<script type=\"text/html\" id=\"show-tree-toogle\">\r\n    <button type=\"submit\" class=\"collapsible-button icon icon-show-tree\" data-bind=\"click: showOrHidePreparationResultCoursesByProfile\"></button>\r\n</script>\r\n\r\n<script type=\"text/html\" id=\"readiness-percentage-template\">\r\n    <div>\r\n        <div class=\"progressbar\" data-bind=\"visible: $data.ReadinessPercentage() >= 0\" style=\"vertical-align: middle;\">\r\n          <span data-bind=\"style: { width: $data.ReadinessPercentage()+\'%\' }\"></span>\r\n        </div>\r\n        <div style=\"display: inline-block; vertical-align: middle;\">\r\n            <div data-bind=\"text: function () { return $data.ReadinessPercentage() >= 0 ? $data.ReadinessPercentage()+\'%\' : \'-\'; }()\"></div>\r\n        </div>\r\n    </div>\r\n</script>\r\n\t\t\t\r\n<div id=\"preparation-results-table-dialog\" style=\"display: none\">\r\n    <div id=\"employe-prepare-result-info\">\r\n        <h1 data-bind=\"text: EmployeeFullName\"></h1>\r\n        <div class=\"block\">\r\n            <table class=\"form-table\">\r\n                <tr class=\"first\">\r\n                    <th>");
            __output.Write(I18N.Calvanex.Monitoring.Company);
            __output.Write("</th>\r\n                    <td data-bind=\"text: CompanyName\"></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>");
            __output.Write(I18N.Calvanex.Monitoring.Snils);
            __output.Write("</th>\r\n                    <td data-bind=\"text: EmployeeSnils\"></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>");
            __output.Write(I18N.Calvanex.Monitoring.Appointment);
            __output.Write("</th>\r\n                    <td data-bind=\"html: AppointmentNames\"></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>");
            __output.Write(I18N.Calvanex.Monitoring.Group);
            __output.Write("</th>\r\n                    <td data-bind=\"text: GroupName\"></td>\r\n                </tr>\r\n                <tr class=\"last\">\r\n                    <th>");
            __output.Write(I18N.Calvanex.Monitoring.DoNotInheritIndirectProfiles);
            // The digital-ID link is bound to the QR model set up in document-ready.
            __output.Write("</th>\r\n                    <td class=\"checkbox\">\r\n                        <input disabled type=\"checkbox\" data-bind=\"checked: DoNotInheritIndirectProfiles\" />\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n    </div>\r\n    <table class=\"form-table\" style=\"margin-bottom: 6px;\">\r\n        <tr class=\"first\">\r\n            <td colspan=\"2\">\r\n                <a class=\"prepare-toggle-link\" id=\"generate-qr-code\" href=\"#\" data-bind=\"click: GenerateQr\">\r\n                    ");
            __output.Write(I18N.Calvanex.Monitoring.GetDigitalId);
            __output.Write("\r\n                </a>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    ");
            // Preparation results table: no sorting, paging or odd-row marking, with a deferred
            // initialization script; its rows come from showPreparationResults.
            tableOptions = new TableOptions();
            tableOptions.Sorting = false;
            tableOptions.Paging = false;
            tableOptions.OddRowMarking = false;
            tableOptions.DeferredInitializationScriptRendering = true;
            ColumnOptions[] prepareColumns = new ColumnOptions[5];
            prepareColumns[0] = new ColumnOptions("Profile", I18N.Calvanex.Monitoring.Profile, null, true, null);
            prepareColumns[1] = new ColumnOptions("ProfileResult", I18N.Calvanex.Monitoring.Result, null, true, null);
            prepareColumns[2] = new ColumnOptions("NextDate", I18N.Calvanex.Monitoring.DateNextExam, null, true, null);
            prepareColumns[3] = new ColumnOptions("ExamAreas", I18N.Calvanex.Monitoring.ExamAreas, null, true, null);


            // The Progress column renders through readiness-percentage-template.
            column = new ColumnOptions("ReadinessPercentage", I18N.Calvanex.Monitoring.Progress, null, false, null);
            column.TemplateId = "readiness-percentage-template";

            prepareColumns[4] = column;
            tableOptions.Columns = prepareColumns;
            // The tree-toggle row action exists only when AllowViewCourses is true; otherwise
            // Actions is null.
            tableOptions.Actions = Model.AllowViewCourses == false ? null : new RowAction[] {
                    new TemplateAction("show-tree-toogle")};
            Calvanex.UI.Helpers.TableHelpers.Table(Html, tableOptions, new {
                        id = "preparation-results-table"});
            __output.Write("</div>\r\n\r\n<div id=\"qr-code-dialog\" style=\"display: none\">\r\n    <div class=\"print-block\" style=\"height: 19px; margin-bottom: 6px;\">\r\n        <a id=\"print-link\" href=\"#\" target=\"_blank\" class=\"right\">\r\n            <span class=\"print-link\">");
            __output.Write(I18N.Calvanex.Monitoring.PrintVersion);
            __output.Write("</span>\r\n            <div class=\"icon icon-print\"></div>\r\n        </a>\r\n    </div>\r\n    <h1 id=\"employee-full-name\"></h1>\r\n    <div>\r\n        <span>");
            __output.Write(I18N.Calvanex.Monitoring.Company);
            __output.Write(":</span>\r\n        <span id=\"company-name-qrcode\"></span>\r\n    </div>\r\n    <div>\r\n        <span>");
            __output.Write(I18N.Calvanex.Monitoring.Appointment);
            __output.Write(":</span>\r\n        <span id=\"appointment-name-qrcode\"></span>\r\n    </div>\r\n    <div id=\"qr-codes-wrapper\">\r\n        <div id=\"static-qr-wrapper\">\r\n            <div id=\"qrcode\"></div>\r\n            <div class=\"qrCodeCaption\">");
            __output.Write(I18N.Calvanex.Prepare.StaticQrCaption);
            __output.Write("</div>\r\n        </div>\r\n");
            // The dynamic QR wrapper and its caption are rendered only under the same flag that
            // emits the dynamic QRCode call.
            if (Model.IsEmpDynamicIdQrEnabled) {
                __output.Write("<div id=\"dynamic-qr-wrapper\">\r\n            <div id=\"dynamicQr\"></div>\r\n            <div class=\"qrCodeCaption\">");
                __output.Write(I18N.Calvanex.Prepare.DynamicQrCaption);
                __output.Write("</div>\r\n        </div>\r\n");
            }
            __output.Write("</div>\r\n</div>\r\n\r\n");
            // Emits the deferred initialization scripts after all table markup; each id must match
            // the one passed to TableHelpers.Table.
            Calvanex.UI.Helpers.TableHelpers.TableInitializationScript(Html, "courses-table");
            Calvanex.UI.Helpers.TableHelpers.TableInitializationScript(Html, "additional-event-table");
            Calvanex.UI.Helpers.TableHelpers.TableInitializationScript(Html, "preparation-results-table");
            // Row-action template whose link passes the row's EmployeeId, ProfileId,
            // ExamTypeNumber and AllowCloseWithUnsatisfactoryResults observables to
            // window.showProfileResults.
            __output.Write("<script type=\"text/html\" id=\"profile-results-action\">\r\n    <a href=\"#\" class=\"icon icon-stats action\" title=\"");
            __output.Write(I18N.Calvanex.Monitoring.ProfileResults);
            __output.Write("\" \r\n        data-bind=\"click: function () { \r\n            showProfileResults($data.EmployeeId(), $data.ProfileId(), $data.ExamTypeNumber(), $data.AllowCloseWithUnsatisfactoryResults()); \r\n        }\"></a>\r\n</script>");
        }
        
        /// <summary>
        /// Registers __RenderTree as the render method, so rendering writes through it instead of
        /// through child controls.
        /// </summary>
        private void __BuildControlTree(EmployeeProfileResultInfoUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderTree));
        }

        /// <summary>
        /// Calls the base initialization first, then hands over the string resource pointer, then
        /// builds the tree; the render delegate exists only after this call.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
