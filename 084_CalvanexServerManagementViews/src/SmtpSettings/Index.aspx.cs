/*
 * Renders the SMTP settings management page into two content areas of the server-management master
 * page: one holds a delete-confirmation modal, styles and a Knockout script, and the other holds
 * the markup that script binds to. FrameworkInitialize wires both render delegates, and each reads
 * the same SmtpSettingsViewModel. The flags IsDefaultNode, ForAllNodes and Id decide which buttons
 * and handlers appear. The script builds a view model from the serialized settings list and binds
 * it to smtp-settings-block. A new selection submits a GET form that reloads the page for that
 * entry.
 */
namespace Calvanex.ServerManagement.Views.SmtpSettings {
    using System.Globalization;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Calvanex.I18N;
    using SmtpSettingsStrings = Calvanex.I18N.Calvanex.SmtpSettings;

    /// <summary>
    /// Страница настройки SMTP-серверов.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel> {
        /// <summary>
        /// Assigned to MasterPageFile in FrameworkInitialize.
        /// </summary>
        private const string MasterPagePath = "/Views/Shared/ServerManagement.master";

        public IndexPage() {
            // Gives the class the app-relative path of its markup file, so ASP.NET resolves
            // relative paths against the SmtpSettings views folder.
            AppRelativeVirtualPath = "~/Views/SmtpSettings/Index.aspx";
        }

        /// <summary>
        /// Builds the page in code in a fixed order: master page, culture, the two content
        /// templates, then input validation. The method runs before PreInit, which is the last
        /// point where MasterPageFile may still be set.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            MasterPageFile = MasterPagePath;
            // Runs before any content renders, so the localized resource strings and
            // CultureInfo.CurrentUICulture read during rendering reflect the request's culture.
            InitializeCulture();
            // Each template name must match a ContentPlaceHolder id in the master page. The
            // template itself renders nothing; it hands output to RenderScripts when that content
            // area renders.
            AddContentTemplate("Calvanex_ServerManagement_Js",
                new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderScripts)));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\n"));
            AddContentTemplate("Calvanex_ServerManagement_Content",
                new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
            // Turns on ASP.NET request validation, so later reads of Form, QueryString or Cookies
            // throw if they hold markup-like input.
            Request.ValidateInput();
        }

        /// <summary>
        /// Output is plain text written in sequence with server values spliced in, and a quote
        /// opened in one Write call is often closed in a later one. Editing one literal can
        /// therefore break the attribute or JavaScript statement that spans several calls.
        /// </summary>
        private void RenderScripts(HtmlTextWriter output, Control container) {
            var model = Model;

            output.Write("\n    ");
            // Enables client-side validation for the view context, which affects the validation
            // attributes emitted by forms rendered later in this request.
            Html.EnableClientValidation();
            // Localized strings are written without HTML encoding into double-quoted attributes,
            // so they must not contain a double quote.
            output.Write("<calvanex-modal-confirm\r\n        id=\"modalDeleteSmtpSettingsConfirmWrapper\"\r\n        modal-id=\"modalDeleteSmtpSettingsConfirm\"\r\n        message=\"");
            output.Write(SmtpSettingsStrings.DeleteConfirm);
            output.Write("\"\r\n        optional-message=\"");
            output.Write(PlatformShared.ConfirmAction);
            output.Write("\"\r\n        locale=\"");
            // The culture name, for example en-US, tells the modal element which locale to use.
            output.Write(CultureInfo.CurrentUICulture.Name);
            output.Write("\"\r\n        cancel-button-title=\"");
            output.Write(PlatformShared.Back);
            output.Write("\"\r\n        confirm-button-title=\"");
            output.Write(PlatformShared.Delete);
            output.Write("\">\n    </calvanex-modal-confirm>\n    \n    <style>\n        .test-email { \n            width: 89%;\n        }\n        .disabled, .disabled:hover {\n            background-color: #cccccc;\n            color: #666666;\n        }\n        #smtp-settings-params .calvanex-button {\n            margin-bottom: 6px;\n        }\n    </style>\n\n    <script type=\"text/javascript\">\n        var forAllNodesDefault = true;\n\n        ");
            // On a non-default node, newly added settings start with ForAllNodes false.
            if (!model.IsDefaultNode) {
                output.Write("\n            forAllNodesDefault = false;\n        ");
            }
            // defaultSmtpSettings is one shared object that every add operation reloads into the
            // edit form. The mapping's create step wraps TransportType in an observable, because
            // the computeds below call TransportType() as a function. The key step makes
            // mappedIndexOf match entries by Id.
            output.Write("\n\n\n        var defaultSmtpSettings = {\n                Id: 0,\n                Name: '',\n                ServerName: '',\n                ServerPort: 25,\n                Upcoming: '14,7,1',\n                EarlyAccessUpcoming: '14,7,1',\n                Login: '',\n                Password: '',\n                SenderEmail:'',\n                UseSsl: false,\n                ForAllNodes: forAllNodesDefault,\n                IsCurrent: true,\n                IncludeLoginAndPasswordIntoNotifications: true,\n                DisableAutomaticSending: false,\n                TransportType: ko.observable('SMTP'),\n                EmployeeNotificationSubject: '',\n                SupervisorNotificationSubject: '',\n                StudyFlowEmployeeNotificationSubject: '',\n                StudyFlowSupervisorNotificationSubject: '',\n                EmployeeEmailNotificationSalutation: '',\n                EmployeeEmailNotificationPassProfileExam: '',\n                EmployeeEmailNotificationExamsList: '',\n                SupervisorsEmailNotificationSalutation: ''\n            },\n            smtpSettingsMapping = {\n                create: function(o) {\n                    o.data.TransportType = ko.observable(o.data.TransportType);\n                    return o.data;\n                },\n                key: function(o) {\n                     return ko.utils.unwrapObservable(o.Id);\n                }\n            },\n            viewModel = {\n                smtpSettings: ko.mapping.fromJS(");
            // SmtpSettingsString is written verbatim as the first argument of ko.mapping.fromJS.
            // It must therefore already be a JavaScript array literal of settings objects that
            // carry Id, Name and TransportType.
            output.Write(model.SmtpSettingsString);
            // deleteSmtpSettings and renameSmtpSettings do nothing when no entry is selected.
            // Delete submits its hidden form only after the confirm modal accepts. Rename copies
            // just Id, Name and TransportType, sharing the selected entry's TransportType
            // observable with the edit form.
            output.Write(", smtpSettingsMapping),\n                currentSmtpSettings: ko.observable(\"\"),\n                currentEditFormSmtpSettings: ko.observable(defaultSmtpSettings),\n                testEmail: ko.observable().extend({ notify: 'always' }),\n                \n                deleteSmtpSettings: function () {\n                    if (!this.currentSmtpSettings())\n                        return\n\n                    action = function () {\n                        $(\"#delete-smtp-settings-form\").submit();\n                    }\n\n                    $.Calvanex.showConfirmDialog('modalDeleteSmtpSettingsConfirm', action);\n                },\n                addSmtpSettings: function () {\n                    this.currentEditFormSmtpSettings(defaultSmtpSettings);\n\n                    $('#smtp-settings-edit-dialog').olimpsyncformdialog('open');\n                },\n                renameSmtpSettings: function () {\n                    if (!this.currentSmtpSettings())\n                        return;\n\n                    var currentSmtpSettings = this.currentSmtpSettings();\n\n                    this.currentEditFormSmtpSettings({\n                        Id: currentSmtpSettings.Id,\n                        Name: currentSmtpSettings.Name,\n                        TransportType: currentSmtpSettings.TransportType\n                    });\n\n                    $('#smtp-settings-rename-dialog span.field-validation-error').empty();\n\n                    $('#smtp-settings-rename-dialog').olimpsyncformdialog('open');\n                }\n            },\n            currentSmtpSettingsIndex = viewModel.smtpSettings.mappedIndexOf({ Id: ");
            // If model.Id matches no entry, for example 0, mappedIndexOf returns -1. Then
            // smtpSettings()[-1] is undefined, nothing is selected, currentSmtpSettingsId
            // evaluates to 0 and the rename and delete icons render inactive.
            output.Write(model.Id);
            // With no selection, currentOnly4SMTP is true and the current placeholder is empty.
            // Any non-SMTP transport gets the EWS hostname placeholder. testEmailIsValid turns an
            // undefined address into an empty string and treats it as valid, so the error hint
            // stays hidden before any input.
            output.Write(" });\n        \n        viewModel.currentSmtpSettings(viewModel.smtpSettings()[currentSmtpSettingsIndex]);\n        \n        viewModel.currentSmtpSettingsId = ko.computed(function() {\n            var current = this.currentSmtpSettings();\n            return current ? current.Id : 0;\n        }, viewModel);\n\n        viewModel.editOnly4SMTP = ko.computed(function() {\n            var transport = this.currentEditFormSmtpSettings().TransportType();\n            return transport === 'SMTP';\n        }, viewModel);\n\n        viewModel.currentOnly4SMTP = ko.computed(function() {\n            var currentSettings = this.currentSmtpSettings();\n            if (currentSettings) {\n                var transport = this.currentSmtpSettings().TransportType();\n                return transport === 'SMTP';\n            }\n\n            return true;\n        }, viewModel);\n\n        viewModel.editMSExchangeHostnamePlaceholder = ko.computed(function() {\n            var transport = this.currentEditFormSmtpSettings().TransportType();\n            return transport === 'SMTP' ? '' : 'https://hostname/EWS/Exchange.asmx';\n        }, viewModel);\n\n        viewModel.currentMSExchangeHostnamePlaceholder = ko.computed(function() {\n            var currentSettings = this.currentSmtpSettings();\n            if (currentSettings) {\n                var transport = this.currentSmtpSettings().TransportType();\n                return transport === 'SMTP' ? '' : 'https://hostname/EWS/Exchange.asmx';\n            }\n\n            return '';\n        }, viewModel);\n\n        viewModel.testEmailIsValid = ko.computed(function() {\n            if (this.testEmail() == undefined) {\n                this.testEmail(\"\");\n                return true;\n            }\n\n            return $.Calvanex.IsValidEmail(this.testEmail());\n        }, viewModel);\n\n        viewModel.renameSmtpSettingsClass = ko.computed(function() {\n            return this.currentSmtpSettings() ? 'icon icon-pencil-active' : 'icon icon-pencil-inactive';\n        }, viewModel);\n\n        viewModel.deleteSmtpSettingsClass = ko.computed(function() {\n            return this.currentSmtpSettings() ? 'icon icon-delete-active' : 'icon icon-delete-inactive';\n        }, viewModel);\n\n        var isRunNotifyJobStarted = false;\n        var isPushTestNotificationStarted = false;\n        var asyncSendTestEmailOperationId = '';\n\n        function checkPushTestNotificationResult(success_callback) {\n            $.ajax({\n                url: '");
            output.Write(Url.Action("CheckPushTestNotificationResult"));
            // A failed status request is retried after 2 seconds through checkStateAfter2Sec,
            // which schedules the same call again. global: false keeps these polls from triggering
            // jQuery's global AJAX handlers.
            output.Write("',\n                success: success_callback,\n                dataType: 'json',\n                type: 'POST',\n                data: { asyncOperationId: asyncSendTestEmailOperationId},\n                global: false\n            }).fail(function () {\n                checkStateAfter2Sec(success_callback);\n            });\n        }\n\n        function checkStateAfter2Sec(success_callback) {\n            setTimeout(function () {\n                checkPushTestNotificationResult(success_callback);\n            }, 2000);\n        }\n        \n        $(function () {\n            ");
            // SaveSuccess is nullable, and null counts as false. The message shows as success when
            // SaveSuccess is true, as an error when it is not and SaveMessage has non-blank text,
            // and not at all otherwise. Passing true to JavaScriptStringEncode adds the
            // surrounding double quotes.
            if (model.SaveSuccess.GetValueOrDefault()) {
                output.Write("\n                $.Calvanex.showNewSuccess(");
                output.Write(HttpUtility.JavaScriptStringEncode(model.SaveMessage, true));
                output.Write(", null, true);\n            ");
            } else if (!string.IsNullOrWhiteSpace(model.SaveMessage)) {
                output.Write("\n                $.Calvanex.showNewError(");
                output.Write(HttpUtility.JavaScriptStringEncode(model.SaveMessage, true));
                output.Write(", null, true);\n            ");
            }
            // The subscription is added after applyBindings, so the initial selection does not
            // fire it. Only a later change of the selected entry changes currentSmtpSettingsId and
            // submits the switch form, which reloads the page for that Id.
            output.Write("\n\n            ko.applyBindings(viewModel, $('#smtp-settings-block')[0]);\n            viewModel.currentSmtpSettingsId.subscribe(function() {\n                $('#switch-smtp-settings-form').submit();\n            });\n\n            $('#smtp-settings-edit-dialog').olimpsyncformdialog({ title: '");
            // Both dialog titles are placed inside single-quoted JavaScript strings, so the
            // resource text must not contain an unescaped single quote.
            output.Write(SmtpSettingsStrings.SmtpSettingses);
            output.Write("', width: 908 });\n\n            $('#smtp-settings-rename-dialog').olimpsyncformdialog({ title: '");
            output.Write(SmtpSettingsStrings.SmtpSettingses);
            output.Write("', width: 662 });\n\n            $('#current-smtp-settings').combobox();\n            $('#smtp-settings-test-send').on('click', function() {\n                $(\"#test-msg-dialog\").show();\n                $(\"#test-msg-dialog\").olimpdialog('open');\n            }).olimpbutton();\n\n            ");
            // The cluster-wide notify job button and its handler exist only on the default node.
            if (model.IsDefaultNode) {
                output.Write("\n                $('#run-notify-job').on('click', function () {\n                    if (isRunNotifyJobStarted) {\n                        return;\n                    }\n\n                    isRunNotifyJobStarted = true;\n\n                    $.post('");
                output.Write(Url.Action("RunNotifyJob"));
                output.Write("', function (response) {\n                        if (response.Success) {\n                            $.Calvanex.showNewSuccess(response.Message);\n                        } else {\n                            $.Calvanex.showNewError(response.Message);\n                        }\n\n                        isRunNotifyJobStarted = false;\n                    });\n                }).olimpbutton();\n            ");
            }
            // Both notify buttons share isRunNotifyJobStarted, so clicks on either are ignored
            // until the pending post's success callback clears the flag.
            output.Write("\n\n            $('#run-notify-job-on-this-node').on('click', function () {\n                if (isRunNotifyJobStarted) {\n                    return;\n                }\n\n                isRunNotifyJobStarted = true;\n\n                $.post('");
            output.Write(Url.Action("RunNotifyJobOnThisNode"));
            output.Write("', function (response) {\n                    if (response.Success) {\n                        $.Calvanex.showNewSuccess(response.Message);\n                    } else {\n                        $.Calvanex.showNewError(response.Message);\n                    }\n\n                    isRunNotifyJobStarted = false;\n                 });\n            }).olimpbutton();\n\n            // Диалог для отправки тестового сообщения.\n            var buttons = {};\n            buttons[\"");
            output.Write(SmtpSettingsStrings.Send);
            // An invalid address keeps the dialog open. An empty address also returns without
            // posting; rewriting the empty string re-notifies dependents because testEmail uses
            // notify: 'always'.
            output.Write("\"] = function() {\n                if (!viewModel.testEmailIsValid()) {\n                    return;                    \n                }\n\n                if (viewModel.testEmail() === \"\") {\n                    viewModel.testEmail(\"\");\n                    return;\n                }\n\n                isPushTestNotificationStarted = true;\n\n                function ShowError(message) {\n                    console.error(message);\n                    alert(\"");
            output.Write(SmtpSettingsStrings.TestEmailCommonError);
            output.Write("\");\n                }\n\n                $.post('");
            output.Write(Url.Action("SendTestEmail"));
            // The id comes from model.Id, the entry the page was loaded for. Changing the
            // selection reloads the page, so this value matches the current selection.
            output.Write("', { id: ");
            output.Write(model.Id);
            // The first post only starts an asynchronous send and returns its operation id; the
            // result is then polled every 2 seconds. IsStarted without IsFinished polls again, and
            // IsFinished without IsStarted shows the outcome and hides the loader. Any other
            // combination ends the loop with no further action. The dialog closes right after the
            // post is issued, without waiting for the response.
            output.Write(", email: viewModel.testEmail() }, function (response) {\n                    if (response.status === 'success') {\n                        $.Calvanex.showLoader();\n\n                        asyncSendTestEmailOperationId = response.asyncOperationId;\n\n                        var successHandler = function(json) {\n                            if (json.IsStarted && !json.IsFinished) {\n                                checkStateAfter2Sec(successHandler);\n                                return;\n                            }\n\n                            if (!json.IsStarted && json.IsFinished) {\n                                if (json.Success) {\n                                    $.Calvanex.showNewSuccess(json.Message);\n                                } else {\n                                    ShowError(json.Message);\n                                }\n\n                                isPushTestNotificationStarted = false;\n\n                                $.Calvanex.hideLoader();\n                            }\n                        };\n\n                        checkStateAfter2Sec(successHandler);\n                    } else {\n                        ShowError(response.message);\n                        isPushTestNotificationStarted = false;\n                    }\n                }, 'json').fail(function (e) {\n                    ShowError(e);\n                    isPushTestNotificationStarted = false;\n                });\n\n                $(this).olimpdialog('close');\n            };\n\n            $('#test-msg-dialog').olimpdialog({\n                title: \"");
            output.Write(SmtpSettingsStrings.SendTestMessage);
            output.Write("\",\n                autoOpen: false,\n                draggable: false,\n                resizable: false,\n                modal: true,\n                buttons: buttons\n            });\n\n            ");
            // Hides the email-submit-button element when settings apply to all nodes and this is
            // not the default node.
            if (!model.IsDefaultNode && model.ForAllNodes) {
                output.Write("\n            $('#email-submit-button').css('display', 'none');\n            ");
            }
            output.Write("\n        });\n    \n    </script>\n");
        }

        /// <summary>
        /// Writes the markup bound by the script. Every data-bind name used here must exist on the
        /// script's viewModel, or applyBindings throws.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container) {
            var model = Model;

            output.Write("\n    <h1>");
            output.Write(SmtpSettingsStrings.SmtpSettingsTitle);
            output.Write("</h1>\n\n    <div id=\"smtp-settings-block\">\n        ");
            // Deletion posts only the currentSmtpSettingsId value through this hidden form. Its
            // hidden field gets a distinct id so the page does not have two elements with the id
            // smtpSettingsId.
            using (Html.BeginForm("Delete", "SmtpSettings", FormMethod.Post, new { id = "delete-smtp-settings-form", autocomplete = "off" })) {
                output.Write(Html.Hidden("smtpSettingsId", 0, new { data_bind = "value: currentSmtpSettingsId", id = "smtpSettingsId-delete" }));
                output.Write("\n        ");
            }
            // A GET form, so switching entries puts smtpSettingsId in the query string of the
            // Index request.
            using (Html.BeginForm("Index", "SmtpSettings", FormMethod.Get, new { id = "switch-smtp-settings-form", @class = "block", autocomplete = "off" })) {
                output.Write(Html.Hidden("smtpSettingsId", 0, new { data_bind = "value: currentSmtpSettingsId" }));
                output.Write("\n            <table class=\"form-table\">\n                <tr class=\"first last\">\n                    <th><label>");
                output.Write(SmtpSettingsStrings.ChooseSmtpSettings);
                output.Write("</label></th>\n                    <td>\n                        <table class=\"inplace-wrapper\">\n                            <tr>\n                                <td>\n                                    <select id=\"current-smtp-settings\" data-bind=\"\r\n                                        options: smtpSettings,\r\n                                        optionsText: 'Name',\r\n                                        value: currentSmtpSettings\">\n                                    </select>\n                                </td>\n                                \n                                ");
                // Equivalent to !ForAllNodes || IsDefaultNode: the add, rename and delete icons
                // appear for node-specific settings, or on the default node for any settings.
                if (!model.ForAllNodes || model.ForAllNodes && model.IsDefaultNode) {
                    output.Write("<td style=\"width: 1px;\">\n                                    <a data-bind=\"click: addSmtpSettings\"\r\n                                           href=\"#\" \r\n                                           class=\"action icon icon-add\" \r\n                                           style=\"margin-left:10px;\" \r\n                                           title=\"");
                    output.Write(SmtpSettingsStrings.AddSmtpSettings);
                    output.Write("\">\n                                    </a>\n                                </td>\n                                <td style=\"width: 1px;\">\n                                    <a data-bind=\"click: renameSmtpSettings, attr: { 'class': renameSmtpSettingsClass }\"\r\n                                        href=\"#\" \r\n                                        style=\"margin-left:10px;\" \r\n                                        title=\"");
                    output.Write(SmtpSettingsStrings.EditSmtpSettings);
                    output.Write("\">\n                                    </a>\n                                </td>\n                                <td style=\"width: 1px;\">\n                                    <a data-bind=\"click: deleteSmtpSettings, attr: { 'class': deleteSmtpSettingsClass }\"\r\n                                        href=\"#\" \r\n                                        style=\"margin-left:10px;\" \r\n                                        title=\"");
                    output.Write(SmtpSettingsStrings.DeleteSmtpSettings);
                    output.Write("\">\n                                    </a>\n                                </td>\n                                ");
                }
                output.Write("</tr>\n                        </table>\n                    </td>\n                </tr>\n            </table>\n        ");
            }
            // Both dialogs start hidden. The script turns them into form dialogs, and
            // addSmtpSettings and renameSmtpSettings open them.
            output.Write("<div id =\"smtp-settings-edit-dialog\" style=\"display:none\">\n            ");
            Html.RenderPartial("EditSmtpSettings");
            output.Write("</div>\n\n        <div id =\"smtp-settings-rename-dialog\" style=\"display:none\">\n            ");
            Html.RenderPartial("RenameSmtpSettings");
            // The validation message stays hidden while testEmailIsValid is true, which includes
            // an empty address.
            output.Write("</div>\n        <div id=\"test-msg-dialog\" style=\"display: none;\" class=\"normal-text\">\n            <div class=\"calvanex-validation-error\" data-bind=\"visible: !$root.testEmailIsValid()\">");
            output.Write(SmtpSettingsStrings.TestEmailValidationError);
            output.Write("</div>\n            <span>");
            output.Write(SmtpSettingsStrings.TestEmailField);
            output.Write("</span>\n            <input class=\"test-email\" data-bind=\"value: testEmail\" />\n        </div>\n        \n            ");
            // The manage block appears only when a saved entry is loaded, Id > 0. Without it, the
            // script's selectors for the test and notify buttons match nothing, and their handlers
            // attach to no element.
            if (model.Id > 0) {
                output.Write("<div id=\"smtp-settings-manage-block\">\n            ");
                using (Html.BeginForm("Save", "SmtpSettings", FormMethod.Post, new { id = "smtp-settings-form", autocomplete = "off" })) {
                    output.Write("<div id=\"smtp-settings-params\">\n                    ");
                    Html.RenderPartial("SmtpSettingsForm");
                    output.Write("<input id=\"smtp-settings-test-send\" type=\"button\" value=\"");
                    output.Write(SmtpSettingsStrings.SendTestMessage);
                    output.Write("\" />\n\n                    ");
                    // Mirrors the script: the cluster-wide notify button renders only on the
                    // default node, while the per-node button below always renders.
                    if (model.IsDefaultNode) {
                        output.Write("<input id=\"run-notify-job\" type=\"button\" value=\"");
                        output.Write(SmtpSettingsStrings.RunNotifyJob);
                        output.Write("\" />\n                    ");
                    }
                    output.Write("<input id=\"run-notify-job-on-this-node\" type=\"button\" value=\"");
                    output.Write(SmtpSettingsStrings.RunNotifyJobOnThisNode);
                    output.Write("\" />\n                </div>\n            ");
                }
                output.Write("</div>\n    ");
            }
            output.Write("</div>\n");
        }
    }
}
