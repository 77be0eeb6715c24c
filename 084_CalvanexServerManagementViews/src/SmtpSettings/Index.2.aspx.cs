/*
 * Renders the SMTP settings management page and the form that renames one settings entry.
 * IndexPage sets its master page, then fills two content placeholders: one writes a client script
 * that builds a Knockout view model from Model.SmtpSettingsString and Model.Id and sets up the
 * dialogs, the other writes the forms and markup that the script binds to. Choosing another entry
 * in the list submits a GET form, so the page reloads for that entry's id.
 * RenameSmtpSettingsUserControl writes a form that posts to Rename, with its Id and Name fields
 * bound to currentEditFormSmtpSettings.
 */
#pragma warning disable 1591

using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace Calvanex.ServerManagement.Views.SmtpSettings {
    
    
    /// <summary>
    ///IndexPage 的 Page
    ///</summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances of the page type, so the file dependency list is built once; the
        /// first constructor run sets it and later instances skip that work.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Shared by all instances and handed to SetStringResourcePointer with offset 0 in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped dependency list for the master page and this view, built once in the constructor
        /// and attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Static store behind AutoHandlers, so a value set through any instance is seen by every
        /// instance of this page type.
        /// </summary>
        private static int @__autoHandlers;
        
        ///<summary>
        ///建構函式
        ///</summary>
        public IndexPage() {
            // Set before the initialization check so that every instance carries its virtual path,
            // not only the first.
            this.AppRelativeVirtualPath = "~/Views/SmtpSettings/Index.aspx";
            // Only the first instance builds the dependency list; the flag has no lock, so two
            // concurrent first requests may both build it and the second simply overwrites the
            // first.
            if ((IndexPage.@__initialized == false)) {
                // Two entries: the master page, given as a root-relative path, and this view,
                // given as an app-relative path.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/ServerManagement.master";
                dependencies[1] = "~/Views/SmtpSettings/Index.aspx";
                // Wraps the paths in the form AddWrappedFileDependencies expects when
                // FrameworkInitialize attaches them to each instance.
                IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the list is stored, so a later instance never finds the flag true
                // while the list is still unassigned.
                IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes go through the static field, so the value belongs to the page type
        /// rather than to one request.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int @AutoHandlers {
            get {
                return IndexPage.@__autoHandlers;
            }
            set {
                IndexPage.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Shortcut to the HttpApplication serving the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException when the request's profile object is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        ///<summary>
        ///建構 IndexPage 的控制項的目錄結構
        ///</summary>
        private void @__BuildControlTree(Calvanex.ServerManagement.Views.SmtpSettings.IndexPage @__ctrl) {
            System.Web.UI.IParserAccessor @__parser;
            // Assigned during FrameworkInitialize, before the page lifecycle reaches PreInit,
            // which is the last point where ASP.NET accepts a master page change.
            this.MasterPageFile = "/Views/Shared/ServerManagement.master";
            // Runs before the content templates are registered, so culture-dependent output in
            // them uses the request culture.
            this.InitializeCulture();
            // Script placeholder; the template calls __BuildControl__bctrl_26, which only attaches
            // __Render__bctrl_26 as the render method.
            this.AddContentTemplate("Calvanex_ServerManagement_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_26)));
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // A newline literal between the two content blocks, added directly to the page's
            // control tree.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            // Main content placeholder, rendered through __BuildControl__bctrl_27 and
            // __Render__bctrl_27.
            this.AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_27)));
        }

        /// <summary>
        /// Writes the script block: a save-result notice, the Knockout view model, its computed
        /// values, and the three dialogs.
        /// </summary>
        private void @__Render__bctrl_26(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            // Turns on client validation for forms written later in the request, which includes
            // the partials in the content block.
            this.Html.EnableClientValidation();
            @__output.Write("<style>\n        .test-email{ width: 89%;}\n    </style>\n    \n    <script type=\"text/javascript\">\n        $(function () {\n            ");
            // SaveSuccess is nullable, so null counts as false. With SaveSuccess true the message
            // is shown as a success; otherwise it is shown as an error only when SaveMessage is
            // non-blank. For example, null with an empty message shows nothing.
            if ((this.Model.SaveSuccess.GetValueOrDefault() == true)) {
                @__output.Write("\n            $.Calvanex.showSuccess(");
                // Passing true wraps the encoded text in double quotes, so the message arrives as
                // a JavaScript string literal argument.
                @__output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.SaveMessage, true));
                @__output.Write(");\n            ");
            }
            else {
                if ((string.IsNullOrWhiteSpace(this.Model.SaveMessage) != true)) {
                    @__output.Write("\n            $.Calvanex.showError(");
                    @__output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.SaveMessage, true));
                    @__output.Write(");\n            ");
                }
            }
            // The mapping turns each entry's TransportType into an observable and keys entries by
            // Id, which lets mappedIndexOf find an entry by Id alone. defaultSmtpSettings supplies
            // the blank values for a new entry: port 25, SMTP transport, marked current.
            @__output.Write("\n        });\n    </script>\n\n    <script type=\"text/javascript\">\n        var defaultSmtpSettings = {\n                Id: 0,\n                Name: \'\',\n                ServerName: \'\',\n                ServerPort: 25,\n                Login: \'\',\n                Password: \'\',\n                UseSsl: false,\n                IsCurrent: true,\n                IncludeLoginAndPasswordIntoNotifications: true,\n                TransportType: ko.observable(\'SMTP\')\n            },\n            smtpSettingsMapping = {\n                create: function(o) {\n                    o.data.TransportType = ko.observable(o.data.TransportType);\n                    return o.data;\n                },\n                key: function(o) {\n                     return ko.utils.unwrapObservable(o.Id);\n                }\n            },\n            viewModel = {\n                smtpSettings: ko.mapping.fromJS(");
            // Written as is into the ko.mapping.fromJS call, so this string must already be a
            // valid JavaScript array literal of settings objects.
            @__output.Write(this.Model.SmtpSettingsString);
            @__output.Write(", smtpSettingsMapping),\n                currentSmtpSettings: ko.observable(\"\"),\n                currentEditFormSmtpSettings: ko.observable(defaultSmtpSettings),\n                currentError: ko.observable(\"\"),\n                testEmail: ko.observable().extend({ notify: \'always\' }),\n                \n                deleteSmtpSettings: function () {\n                    if (this.currentSmtpSettings() && confirm(\'");
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.DeleteConfirm);
            @__output.Write("\'))\n                        $(\'#delete-smtp-settings-form\').submit();\n                },\n                addSmtpSettings: function () {\n                    this.currentEditFormSmtpSettings(defaultSmtpSettings);\n                    this.currentError(\'\');\n                    $(\'#smtp-settings-edit-dialog\').olimpdialog(\'open\');\n                },\n                renameSmtpSettings: function () {\n                    if (!this.currentSmtpSettings())\n                        return;\n\n                    this.currentEditFormSmtpSettings(this.currentSmtpSettings());\n\n                    $(\'#smtp-settings-rename-dialog\').olimpdialog(\'open\');\n                }\n            },\n            currentSmtpSettingsIndex = viewModel.smtpSettings.mappedIndexOf({ Id: ");
            // The page's Id selects the entry to show. When no mapped entry has this Id, the
            // lookup yields no item, the selection stays empty and currentSmtpSettingsId reads 0.
            @__output.Write(this.Model.Id);
            // The subscription is added after applyBindings, so the initial selection does not
            // submit the form; each later change submits the GET switch form and reloads the page.
            // An undefined test address is reset to an empty string and counts as valid, so the
            // validation message is hidden on first display.
            @__output.Write(" });\n        \n        viewModel.currentSmtpSettings(viewModel.smtpSettings()[currentSmtpSettingsIndex]);\n        \n        viewModel.currentSmtpSettingsId = ko.computed(function() {\n            var current = this.currentSmtpSettings();\n            return current ? current.Id : 0;\n        }, viewModel);\n\n        viewModel.editOnly4SMTP = ko.computed(function() {\n            var transport = this.currentEditFormSmtpSettings().TransportType();\n            return transport === \'SMTP\';\n        }, viewModel);\n\n        viewModel.currentOnly4SMTP = ko.computed(function() {\n            var currentSettings = this.currentSmtpSettings();\n            if (currentSettings) {\n                var transport = this.currentSmtpSettings().TransportType();\n                return transport === \'SMTP\';\n            }\n\n            return true;\n        }, viewModel);\n\n        viewModel.editMSExchangeHostnamePlaceholder = ko.computed(function() {\n            var transport = this.currentEditFormSmtpSettings().TransportType();\n            return transport === \'SMTP\' ? \'\' : \'https://hostname/EWS/Exchange.asmx\';\n        }, viewModel);\n\n        viewModel.currentMSExchangeHostnamePlaceholder = ko.computed(function() {\n            var currentSettings = this.currentSmtpSettings();\n            if (currentSettings) {\n                var transport = this.currentSmtpSettings().TransportType();\n                return transport === \'SMTP\' ? \'\' : \'https://hostname/EWS/Exchange.asmx\';\n            }\n\n            return \'\';\n        }, viewModel);\n\n        viewModel.testEmailIsValid = ko.computed(function() {\n            if (this.testEmail() == undefined) {\n                this.testEmail(\"\");\n                return true;\n            }\n            var re = /^(([^<>()[\\]\\\\.,;:\\s@\\\"]+(\\.[^<>()[\\]\\\\.,;:\\s@\\\"]+)*)|(\\\".+\\\"))@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\])|(([a-zA-Z\\-0-9]+\\.)+[a-zA-Z]{2,}))$/;\n            return re.test(this.testEmail());\n        }, viewModel);\n\n        viewModel.renameSmtpSettingsClass = ko.computed(function() {\n            return this.currentSmtpSettings() ? \'icon icon-pencil-active\' : \'icon icon-pencil-inactive\';\n        }, viewModel);\n\n        viewModel.deleteSmtpSettingsClass = ko.computed(function() {\n            return this.currentSmtpSettings() ? \'icon icon-delete-active\' : \'icon icon-delete-inactive\';\n        }, viewModel);\n\n        $(function () {\n            ko.applyBindings(viewModel, $(\'#smtp-settings-block\')[0]);\n            viewModel.currentSmtpSettingsId.subscribe(function() {\n                $(\'#switch-smtp-settings-form\').submit();\n            });\n\n            $(\'#smtp-settings-edit-dialog\').olimpdialog({\n                title: \'");
            // Title of the add and edit dialog.
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.SmtpSettingses);
            @__output.Write("\',\n                width: 799,\n                autoOpen: false,\n                modal: true,\n                draggable: false,\n                buttons: [\n                    {\n                        text: \'");
            // The Save button submits whichever form inside the dialog is visible, which is the
            // form from the EditSmtpSettings partial.
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.Save);
            @__output.Write("\',\n                        \'class\': \'dialog-ok-button\',\n                        click: function () {\n                            var form = $(this).find(\'form:visible\');\n                            form.submit();\n                        }\n                    },\n                    {\n                        text: \'");
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.Cancel);
            @__output.Write("\',\n                        click: function () {\n                            $(this).olimpdialog(\'close\');\n                        }\n                    }\n                ]\n            });\n            $(\'#smtp-settings-rename-dialog\').olimpdialog({\n                title: \'");
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.SmtpSettingses);
            @__output.Write("\',\n                width: 650,\n                autoOpen: false,\n                modal: true,\n                draggable: false,\n                buttons: [\n                    {\n                        text: \'");
            // The rename dialog's Save button likewise submits its visible form, the one from the
            // RenameSmtpSettings partial.
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.Save);
            @__output.Write("\',\n                        \'class\': \'dialog-ok-button\',\n                        click: function() {\n                            var self = $(this),\n                                form = self.find(\'form:visible\');\n\n                            form.submit();\n                        }\n                    },\n                    {\n                        text: \'");
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.Cancel);
            // The test-send button only opens the dialog; the handler is attached after the
            // dialogs are set up, when the button exists only if the page rendered the manage
            // block.
            @__output.Write("\',\n                        click: function() {\n                            $(this).olimpdialog(\'close\');\n                        }\n                    }\n                ] });\n            $(\'#current-smtp-settings\').combobox();\n            $(\'#smtp-settings-test-send\').click(function() {\n                $(\"#test-msg-dialog\").olimpdialog(\'open\');\n            }).olimpbutton();\n\n            // Диалог для отправки тестового сообщения.\n            var buttons = {};\n            buttons[\"");
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.Send);
            // An invalid address leaves the dialog open. An empty address is reset to an empty
            // string and nothing is posted.
            @__output.Write("\"] = function() {\n                if (!viewModel.testEmailIsValid()) {\n                    return;                    \n                }\n\n                if (viewModel.testEmail() === \"\") {\n                    viewModel.testEmail(\"\");\n                    return;\n                }\n\n                $.post(\'");
            // Resolved against the controller of the current request.
            @__output.Write(this.Url.Action("SendTestEmail"));
            @__output.Write("\', { id: ");
            // Only the page's Id and the address are posted, so the test uses the settings stored
            // under that Id, not unsaved edits in the form.
            @__output.Write(this.Model.Id);
            // The server's result is shown in an alert, while the dialog closes at once without
            // waiting for the response.
            @__output.Write(", email: viewModel.testEmail() }, function(data) {\n                    alert(data.result);\n                });\n\n                $(this).olimpdialog(\'close\');\n            };\n            $(\'#test-msg-dialog\').olimpdialog({\n                title: \"");
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.SendTestMessage);
            @__output.Write("\",\n                autoOpen: false,\n                draggable: false,\n                resizable: false,\n                modal: true,\n                buttons: buttons\n            });\n        });\n    </script>\n");
        }
        
        /// <summary>
        /// Attaches the render method, so the script placeholder's content is written by
        /// __Render__bctrl_26 instead of child controls.
        /// </summary>
        private void @__BuildControl__bctrl_26(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_26));
        }

        /// <summary>
        /// Writes the title, the delete and switch forms, the hidden dialogs and, when an entry is
        /// selected, the settings form.
        /// </summary>
        private void @__Render__bctrl_27(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    <h1>");
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.SmtpSettingsTitle);
            @__output.Write("</h1>\n\n    <div id=\"smtp-settings-block\">\n        ");
            // Submitted by deleteSmtpSettings in the script after the user confirms; it posts the
            // hidden id to the DeleteAuthScheme action of SmtpSettings.
            using (Html.BeginForm("DeleteAuthScheme", "SmtpSettings", FormMethod.Post, new { id = "delete-smtp-settings-form" })) {
                // The initial value 0 is replaced by Knockout with currentSmtpSettingsId once
                // bindings apply.
                @__output.Write(Html.Hidden("smtpSettingsId", 0, new { data_bind = "value: currentSmtpSettingsId" }));
                @__output.Write("\n        ");
            }
            // GET form submitted by the currentSmtpSettingsId subscription; its hidden field
            // carries the new id to Index. The data_block key is written as a data-block
            // attribute.
            using (Html.BeginForm("Index", "SmtpSettings", FormMethod.Get, new { id = "switch-smtp-settings-form", data_block = "block" })) {
                @__output.Write(Html.Hidden("smtpSettingsId", 0, new { data_bind = "value: currentSmtpSettingsId" }));
                @__output.Write("\n            <table class=\"form-table\">\n                <tr class=\"first last\">\n                    <th><label>");
                @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.ChooseSmtpSettings);
                // The select lists the mapped entries by Name, and choosing one writes that entry
                // to currentSmtpSettings, which in turn changes currentSmtpSettingsId and submits
                // this form.
                @__output.Write("</label></th>\n                    <td>\n                        <table class=\"inplace-wrapper\">\n                            <tr>\n                                <td>\n                                    <select id=\"current-smtp-settings\" data-bind=\"\r\n                                        options: smtpSettings,\r\n                                        optionsText: \'Name\',\r\n                                        value: currentSmtpSettings\">\n                                    </select>\n                                </td>\n                                <td style=\"width: 1px;\">\n                                    <a data-bind=\"click: addSmtpSettings\"\r\n                                        href=\"#\" \r\n                                        class=\"action icon icon-add\" \r\n                                        style=\"margin-left:10px;\" \r\n                                        title=\"");
                @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.AddSmtpSettings);
                @__output.Write("\">\n                                    </a>\n                                </td>\n                                <td style=\"width: 1px;\">\n                                    <a data-bind=\"click: renameSmtpSettings, attr: { \'class\': renameSmtpSettingsClass }\"\r\n                                        href=\"#\" \r\n                                        style=\"margin-left:10px;\" \r\n                                        title=\"");
                @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.EditSmtpSettings);
                @__output.Write("\">\n                                    </a>\n                                </td>\n                                <td style=\"width: 1px;\">\n                                    <a data-bind=\"click: deleteSmtpSettings, attr: { \'class\': deleteSmtpSettingsClass }\"\r\n                                        href=\"#\" \r\n                                        style=\"margin-left:10px;\" \r\n                                        title=\"");
                @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.DeleteSmtpSettings);
                @__output.Write("\">\n                                    </a>\n                                </td>\n                            </tr>\n                        </table>\n                    </td>\n                </tr>\n            </table>\n        ");
            }
            // Hidden until addSmtpSettings or the dialog setup in the script opens it.
            @__output.Write("<div id =\"smtp-settings-edit-dialog\" style=\"display:none\">\n            ");
            Html.RenderPartial("EditSmtpSettings");
            @__output.Write("</div>\n\n        <div id =\"smtp-settings-rename-dialog\" style=\"display:none\">\n            ");
            // The view engine resolves this name within the SmtpSettings folder, where
            // RenameSmtpSettings.ascx is rendered by the user control class below.
            Html.RenderPartial("RenameSmtpSettings");
            // The validation message appears whenever testEmailIsValid is false and disappears as
            // soon as the address passes the check.
            @__output.Write("</div>\n        <div id=\"test-msg-dialog\" >\n                <div class=\"calvanex-validation-error\" data-bind=\"visible: !$root.testEmailIsValid()\">");
            @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.TestEmailValidationError);
            @__output.Write("</div>\n                E-mail <input class=\"test-email\" data-bind=\"value: testEmail\" />\n        </div>\n        \n            ");
            // The settings form and the test-send button appear only when the page has a positive
            // Id; with Id 0 only the selector and dialogs are written.
            if ((Model.Id > 0)) {
                @__output.Write("<div id=\"smtp-settings-manage-block\">\n            ");
                // Posts the SmtpSettingsForm fields to the Save action.
                using (Html.BeginForm("Save", "SmtpSettings", FormMethod.Post, new { id = "smtp-settings-form" })) {
                    @__output.Write("<div id=\"smtp-settings-params\">\n                    ");
                    Html.RenderPartial("SmtpSettingsForm");
                    // A plain button, so clicking it opens the test dialog without submitting the
                    // Save form.
                    @__output.Write("<input id=\"smtp-settings-test-send\" type=\"button\" value=\"");
                    @__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.SendTestMessage);
                    @__output.Write("\" />\n                </div>\n            ");
                }
                @__output.Write("</div>\n    ");
            }
            @__output.Write("</div>\n");
        }
        
        /// <summary>
        /// Attaches __Render__bctrl_27 as the render method of the content placeholder's container.
        /// </summary>
        private void @__BuildControl__bctrl_27(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_27));
        }
        
        /// <summary>
        /// The constructor has already stored the dependency list, so it can be attached here once
        /// the control tree is built.
        /// </summary>
        protected override void @FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(IndexPage.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value for this page type, the same for every instance.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1716423890;
        }
    }
}

namespace Calvanex.ServerManagement.Views.SmtpSettings {
    
    
    /// <summary>
    ///RenameSmtpSettingsUserControl 的 UserControl
    ///</summary>
    public class RenameSmtpSettingsUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel> {
        
        /// <summary>
        /// Set by the first constructor run; there is no dependency list to build for this control.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Shared by all instances and handed to SetStringResourcePointer with offset 0 in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Static store behind AutoHandlers, shared by every instance of this control type.
        /// </summary>
        private static int @__autoHandlers;
        
        ///<summary>
        ///建構函式
        ///</summary>
        public RenameSmtpSettingsUserControl() {
            // Set on every instance, before the one-time check.
            this.AppRelativeVirtualPath = "~/Views/SmtpSettings/RenameSmtpSettings.ascx";
            // Only sets the flag; unlike IndexPage, nothing else is built once.
            if ((RenameSmtpSettingsUserControl.@__initialized == false)) {
                RenameSmtpSettingsUserControl.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes go through the static field, so the value is shared across instances.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int @AutoHandlers {
            get {
                return RenameSmtpSettingsUserControl.@__autoHandlers;
            }
            set {
                RenameSmtpSettingsUserControl.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Shortcut to the HttpApplication serving the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException when the request's profile object is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        ///<summary>
        ///呈現 RenameSmtpSettingsUserControl 的控制項
        ///</summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // Each helper call below gets its own parameter named m, built into an expression m =>
            // m.Id or m => m.Name.
            System.Linq.Expressions.ParameterExpression @__parameter_m;
            System.Linq.Expressions.ParameterExpression @__parameter_m_2;
            System.Linq.Expressions.ParameterExpression @__parameter_m_3;
            System.Linq.Expressions.ParameterExpression @__parameter_m_4;
            // The rename dialog's Save button submits this form, posting Id and Name to the Rename
            // action of SmtpSettings.
            using (Html.BeginForm("Rename", "SmtpSettings", FormMethod.Post, new { id = "smtp-settings-rename-dialog-form" })) {
                // Builds m => m.Id from the Id getter found by reflection, so HiddenFor names the
                // field Id and takes its value from the model.
                @__parameter_m = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel), "m");
                // Knockout overwrites the model's Id with that of the entry being renamed, which
                // renameSmtpSettings puts into currentEditFormSmtpSettings.
                @__output.Write(Html.HiddenFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel, int>>(System.Linq.Expressions.Expression.Property(@__parameter_m, typeof(Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel).GetMethod("get_Id", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, new System.Type[0], new System.Reflection.ParameterModifier[0])), new System.Linq.Expressions.ParameterExpression[] {
                                @__parameter_m}), new { data_bind = "value: currentEditFormSmtpSettings().Id" }));
                @__output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first last\">\n            <th>");
                @__parameter_m_2 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel), "m");
                // Label for the Name property, taken from the model's metadata.
                @__output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(@__parameter_m_2, typeof(Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel).GetMethod("get_Name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, new System.Type[0], new System.Reflection.ParameterModifier[0])), new System.Linq.Expressions.ParameterExpression[] {
                                @__parameter_m_2})));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__parameter_m_3 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel), "m");
                // Shows server-side errors for Name and, with client validation enabled by the
                // page script, client-side ones as well.
                @__output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(@__parameter_m_3, typeof(Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel).GetMethod("get_Name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, new System.Type[0], new System.Reflection.ParameterModifier[0])), new System.Linq.Expressions.ParameterExpression[] {
                                @__parameter_m_3})));
                @__output.Write("</div>\n                ");
                @__parameter_m_4 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel), "m");
                // The textbox starts with the model's Name, and once bindings apply Knockout
                // replaces it with the name of the entry being renamed.
                @__output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(@__parameter_m_4, typeof(Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel).GetMethod("get_Name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, new System.Type[0], new System.Reflection.ParameterModifier[0])), new System.Linq.Expressions.ParameterExpression[] {
                                @__parameter_m_4}), new { data_bind = "value: currentEditFormSmtpSettings().Name" }));
                @__output.Write("\n            </td>\n        </tr>\n    </table>\n");
            }
        }
        
        /// <summary>
        /// This control writes all its output through __RenderTree rather than through child
        /// controls.
        /// </summary>
        private void @__BuildControlTree(Calvanex.ServerManagement.Views.SmtpSettings.RenameSmtpSettingsUserControl @__ctrl) {
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// The render method is attached after the base initialization and the string resource
        /// pointer are set.
        /// </summary>
        protected override void @FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(RenameSmtpSettingsUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
