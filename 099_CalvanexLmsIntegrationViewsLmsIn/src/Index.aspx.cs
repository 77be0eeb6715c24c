/*
 * Renders the settings page for an LMS integration inside a shared master page. The page holds a
 * settings form with a group, two switches, a redirect URL and SCORM API field mappings, a second
 * GET form for exporting a debug package, and an inline script that drives both forms. The
 * constructor records the page's file dependencies once per type. FrameworkInitialize builds the
 * control tree, which sets the master page and registers one content template; that template's
 * builder attaches the render method that writes all of the markup and script. In the browser, a
 * knockout view model loads the stored settings by POST, saves them by an AJAX POST, and works
 * with the two virtual-scrolling group lists through a modal picker dialog.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.UI.LearningCenter.Helpers;

namespace Calvanex.LmsIntegration.Views.LmsIntegrationSettings
{
    #line 1 "/Views/LmsIntegrationSettings/Index.aspx"

    /// <summary>
    /// A view page typed to LmsIntegrationSettingsViewModel, so the Html helpers below resolve
    /// lambdas such as m =&gt; m.GroupId against that model; IRequiresSessionState gives the
    /// request read/write session access.
    /// </summary>
    public class IndexPage : global::Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.LmsIntegration.ViewModels.LmsIntegrationSettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance: the first constructor sets it, and later
        /// instances skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize with offset 0; no shown code
        /// assigns it.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Filled once by the first constructor and handed to AddWrappedFileDependencies on every
        /// FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Static backing value for AutoHandlers, so a value set through one instance is seen by
        /// all instances.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Sets the page's app-relative path on every instance; only the dependency list is guarded
        /// by the static flag.
        /// </summary>
        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/LmsIntegrationSettings/Index.aspx";
            if ((global::Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage.@__initialized == false))
            {
                // The master page and the page itself, the two files whose changes the wrapped
                // dependencies track.
                string[] dependencies = new string[] {
                        "/Views/Shared/LmsIntegration.master",
                        "~/Views/LmsIntegrationSettings/Index.aspx"};
                global::Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage.@__fileDependencies =
                this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage.@__initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes the shared static field instead of per-instance state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage.@__autoHandlers;
            }
            set
            {
                global::Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage.@__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Explicit cast of the context profile, so a profile object of another type raises
        /// InvalidCastException, while a null profile comes back as null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #line hidden

        /// <summary>
        /// Order matters here: title and master page must be set before the content template is
        /// added, because the template is keyed by the master's content placeholder ID.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage @__ctrl)
        {

#line 1 "/Views/LmsIntegrationSettings/Index.aspx"
            // An empty title, so any visible heading comes from the h1 elements written in the
            // content.
            this.Title = string.Empty;

#line default
#line hidden

#line 1 "/Views/LmsIntegrationSettings/Index.aspx"
            this.MasterPageFile = "/Views/Shared/LmsIntegration.master";

#line default
#line hidden
            // Applies the request culture before the content is built, so CurrentUICulture.Name
            // and the localized resource strings used during rendering follow it.
            this.InitializeCulture();
            // The key must equal a ContentPlaceHolder ID in the master; the builder calls
            // __BuildControl_Content1 when the master instantiates that placeholder.
            this.AddContentTemplate("Calvanex_LmsIntegration_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content1)));
        }

        /// <summary>
        /// Writes the whole content area in one pass: the settings form, the modal group picker,
        /// the export dialog with its GET form, and the script that binds them.
        /// </summary>
        private void @__Render_Content1(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    ");

#line 3 "/Views/LmsIntegrationSettings/Index.aspx"
            // Makes the field helpers emit unobtrusive validation attributes, which the script
            // later reads through settingsForm.validate() and settingsForm.valid().
            Html.EnableClientValidation();

#line default
#line hidden

            // MVC turns data_bind into the data-bind attribute. The knockout submit binding calls
            // viewModel.submit, which returns false, so the browser never posts this form
            // natively; the script sends it by AJAX to the form's action instead.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(Html, "SaveSettings", "LmsInteGrationSettings", System.Web.Mvc.FormMethod.Post,
                                 new { id = "lms-settings-form", data_bind = "submit: submit", autocomplete = "off" }))
            {
                @__output.Write("<h1>");

#line 7 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Calvanex.I18N.Calvanex.LmsIntegration.LmsSettings);

#line default
#line hidden
                @__output.Write("</h1>\n        <div class=\"block\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th>");

#line 10 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.GroupId));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>\n                        ");

#line 12 "/Views/LmsIntegrationSettings/Index.aspx"
                // The hidden GroupId input is the one value the picker dialog and setGroupId write
                // into, by its id GroupId; the script's settingsForm.validate().settings.ignore =
                // "" lets validation check it even though it is hidden.
                @__output.Write(Html.HiddenFor(m => m.GroupId, new { data_bind = "value: groupId" }));

#line default
#line hidden
                @__output.Write("\n                        \n                        ");

#line 13 "/Views/LmsIntegrationSettings/Index.aspx"
                // A view-only group list whose ids the script relies on: #scrolling-group-view
                // receives items, #scrolling-group-view-container is shown after a choice, and
                // #scrolling-group-btn opens the picker dialog.
                Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions
                                        {
                                            Id = "scrolling-group-view",
                                            ScrollingContainerId = "scrolling-group-view-container",
                                            ButtonLinkId = "scrolling-group-btn",
                                            ButtonLinkTitle = Calvanex.I18N.Domain.Group.TitleTreeDialog,
                                            Width = 800,
                                            ViewOnly = true,
                                            Locale = System.Globalization.CultureInfo.CurrentUICulture.Name,
                                        });

#line default
#line hidden
                @__output.Write("</td>\n                </tr>\n                <tr>\n                    <th>");

#line 22 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.DisableIndexPage));

#line default
#line hidden
                @__output.Write("</th>\n                    <td class=\"checkbox\" >");

#line 23 "/Views/LmsIntegrationSettings/Index.aspx"
                // Bound to disableIndexPage, which also gates the redirect URL box below.
                @__output.Write(Html.CheckBoxFor(m => m.DisableIndexPage, new { data_bind = "checked: disableIndexPage" }));

#line default
#line hidden
                @__output.Write("</td>\n                </tr>\n                <tr>\n                    <th>");

#line 25 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.SetExamStartStatus));

#line default
#line hidden
                @__output.Write("</th>\n                    <td class=\"checkbox\" >");

#line 26 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.CheckBoxFor(m => m.SetExamStartStatus, new { data_bind = "checked: setExamStartStatus" }));

#line default
#line hidden
                @__output.Write("</td>\n                </tr>\n                <tr class=\"last\">\n                    <th>");

#line 28 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.RedirectUrl));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>");

#line 29 "/Views/LmsIntegrationSettings/Index.aspx"
                // The knockout enable binding keeps this box disabled unless the disableIndexPage
                // checkbox is checked.
                @__output.Write(Html.TextBoxFor(m => m.RedirectUrl, new { data_bind = "value: redirectUrl, enable: disableIndexPage" }));

#line default
#line hidden
                @__output.Write("</td>\n                </tr>\n            </table>\n        </div>\n\n        <h1>");

#line 33 "/Views/LmsIntegrationSettings/Index.aspx"
                // Second section: text fields mapped to SCORM API values, each bound to the
                // knockout observable of the same name.
                @__output.Write(Calvanex.I18N.Calvanex.LmsIntegration.LmsSettingsScormApiMappings);

#line default
#line hidden
                @__output.Write("</h1>\n        <div class=\"block\">\n            <table class=\"form-table\">\n                <tr>\n                    <th>");

#line 36 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.Login));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>\n                        <div>");

#line 38 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.TextBoxFor(m => m.Login, new { data_bind = "value: login" }));

#line default
#line hidden
                @__output.Write("</div>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");

#line 42 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.PersonnelNumber));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>\n                        <div>");

#line 44 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.TextBoxFor(m => m.PersonnelNumber, new { data_bind = "value: personnelNumber" }));

#line default
#line hidden
                @__output.Write("</div>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");

#line 48 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.FullName));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>\n                        <div class=\"calvanex-validation-error\">");

#line 50 "/Views/LmsIntegrationSettings/Index.aspx"
                // FullName is the only field in this section with a validation message slot.
                @__output.Write(Html.ValidationMessageFor(m => m.FullName));

#line default
#line hidden
                @__output.Write("</div>\n                        <div>");

#line 51 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.TextBoxFor(m => m.FullName, new { data_bind = "value: fullName" }));

#line default
#line hidden
                @__output.Write("</div>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");

#line 55 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.Email));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>\n                        <div>");

#line 57 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.TextBoxFor(m => m.Email, new { data_bind = "value: email" }));

#line default
#line hidden
                @__output.Write("</div>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");

#line 61 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.Organization));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>\n                        <div>");

#line 63 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.TextBoxFor(m => m.Organization, new { data_bind = "value: organization" }));

#line default
#line hidden
                @__output.Write("</div>\n                    </td>\n                </tr>\n                <tr>\n                    <th>");

#line 67 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.Position));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>\n                        <div>");

#line 69 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.TextBoxFor(m => m.Position, new { data_bind = "value: position" }));

#line default
#line hidden
                @__output.Write("</div>\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button id=\"save-settings\" type=\"submit\">");

#line 73 "/Views/LmsIntegrationSettings/Index.aspx"
                // A type="submit" button, so clicking it goes through the knockout submit handler
                // rather than a direct post.
                @__output.Write(Calvanex.I18N.PlatformShared.Save);

#line default
#line hidden
                // The href="#" link only opens the export dialog through the knockout click
                // binding; the export itself is sent by that dialog's Extract button.
                @__output.Write("</button>\n                        <a id=\"export-debug-package\" href=\"#\" data-bind=\"click: exportDebugPackage\">");

#line 74 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Calvanex.I18N.Calvanex.LmsIntegration.ExportDebugPackage);

#line default
#line hidden
                @__output.Write("</a>\n                    </td>\n                </tr>\n            </table>\n        </div>\n    ");
            }
#line 80 "/Views/LmsIntegrationSettings/Index.aspx"
            // The searchable picker list lives outside the settings form, inside
            // #scrolling-group-modal, which the script turns into the dialog. Its selection is
            // only copied into the form when Choose is pressed.
            Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions
                {
                    Id = "scrolling-group",
                    ScrollingContainerId = "scrolling-group-modal",
                    Search = true,
                    Checkboxes = false,
                    Height = 500,
                    Locale = System.Globalization.CultureInfo.CurrentUICulture.Name,
                });

#line default
#line hidden
            // Turned into a closed modal by the script; its form is submitted only through the
            // dialog's Extract button.
            @__output.Write("<div id=\"export-debug-package-dialog\">\n        ");

#line 90 "/Views/LmsIntegrationSettings/Index.aspx"
            // A GET form, so the chosen ScormVersion travels in the query string, and submitting
            // it navigates the browser to ExportDebugPackage instead of posting by AJAX.
            using (Html.BeginForm("ExportDebugPackage", "LmsIntegrationSettings", FormMethod.Get,
                                      new { id = "export-debug-package-form", autocomplete = "off" }))
            {
                @__output.Write("<table class=\"form-table\">\n                <tr class=\"last\">\n                    <th>");

#line 93 "/Views/LmsIntegrationSettings/Index.aspx"
                @__output.Write(Html.LabelFor(m => m.ScormVersion));

#line default
#line hidden
                @__output.Write("</th>\n                    <td>\n                        ");

#line 95 "/Views/LmsIntegrationSettings/Index.aspx"
                // Drop-down built by the Calvanex.Core HtmlExtensions helper from the ScormVersion
                // expression alone, with no item list passed in.
                @__output.Write(global::Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor(Html, m => m.ScormVersion));

#line default
#line hidden
                @__output.Write("\n                    </td>\n                </tr>\n            </table>\n        ");

#line 99 "/Views/LmsIntegrationSettings/Index.aspx"
            }
#line default
#line hidden
            // On document ready, the view-only list is filled from GetScrollLmsGroup, then the
            // group picker dialog is set up closed, with Choose and Cancel buttons and an onOpen
            // loader.
            @__output.Write("</div>\n\n    <script type=\"text/javascript\">\n        $(function () {\n            $.post('/Admin/GroupsTreeData/GetScrollLmsGroup', function (json) {\n                var groupsView = $(\"#scrolling-group-view\")[0];\n                groupsView.items = json;\n            });\n\n            // groups\n            $('#scrolling-group-modal').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: '");

#line 113 "/Views/LmsIntegrationSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);

#line default
#line hidden
            @__output.Write("',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    '");

#line 117 "/Views/LmsIntegrationSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);

#line default
#line hidden
            // Choose needs at least one selected entry: it copies the picker's branches into the
            // view-only list, writes the first selected id into GroupId and closes. With no
            // selection it shows the RequiredGroup error and leaves the dialog open.
            @__output.Write("': function() {\n                        $(\"#scrolling-group-view-container\").show();\n\n                        var groups = $(\"#scrolling-group\")[0];\n                        var selected = groups.selected;\n                        if (selected && selected.length > 0) {\n                            var groupsView = $(\"#scrolling-group-view\")[0];\n                            groupsView.items = groups.branches;\n                            $('#GroupId').val(selected[0].id);\n\n                            $(this).olimpdialog('close');\n                        }\n                        else {\n                            $.Calvanex.showError('");

#line 129 "/Views/LmsIntegrationSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Error.RequiredGroup);

#line default
#line hidden
            @__output.Write("');\n                        }\n                    },\n                    '");

#line 131 "/Views/LmsIntegrationSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);

#line default
#line hidden
            // onOpen posts the current GroupId, marks each returned item whose id matches one in
            // the view list's selection, and recenters the dialog. For example, returned ids 3, 5
            // and 7 with the selection [5] leave only item 5 selected. The rest sets up the export
            // dialog, whose Extract button submits the GET form.
            @__output.Write("': function() {\n                        $(this).olimpdialog('close');\n                    }\n                },\n                onOpen: function (event) {\n                    var params = {\n                        id: $('#GroupId').val()\n                    }\n                    var groups = $(\"#scrolling-group\")[0];\n                    var dialog = event.uiDialog[0];\n                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', params, function (json) {\n                        var treeView = $(\"#scrolling-group-view\")[0];\n                        var selected = treeView.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id === json[i].id) {\n                                        json[i].selected = true;\n                                        break;\n                                    }\n                                }\n                            }\n                        }\n\n                        groups.items = json;\n                        $(dialog).position({my: \"center center\",  at: \"center center\", of: window});\n                    });\n                }\n            });\n\n            $('#scrolling-group-btn').click(function () {\n                $('#scrolling-group-modal').olimpdialog('open');\n            });\n\n            $(\"#save-settings, #export-debug-package\").olimpbutton();\n            $('#export-debug-package-dialog').olimpdialog({\n                autoOpen: false,\n                draggable: false,\n                resizable: false,\n                modal: true,\n                width: 400,\n                title: '");

#line 163 "/Views/LmsIntegrationSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.LmsIntegration.ProfileExtractInScormFormat);

#line default
#line hidden
            @__output.Write("',\n                buttons: {\n                    '");

#line 165 "/Views/LmsIntegrationSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.LmsIntegration.Extract);

#line default
#line hidden
            @__output.Write("': function () {\n                        $(\"#export-debug-package-form\").trigger('submit');\n                    },\n                    '");

#line 167 "/Views/LmsIntegrationSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.PlatformShared.Close);

#line default
#line hidden
            @__output.Write("': function () { $(this).olimpdialog('close'); }\n                }\n            });\n\n            var successMessage = \"");

#line 170 "/Views/LmsIntegrationSettings/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.LmsIntegration.SettingsSaved);

#line default
#line hidden
            // Setting ignore to "" makes validation include hidden inputs such as GroupId. On
            // submit the form is checked, setGroupId runs, and the serialized form is posted to
            // the form's action, showing the success message when the post succeeds.
            @__output.Write("\";\n            var settingsForm = $('#lms-settings-form');\n            settingsForm.validate().settings.ignore = \"\";\n           \n            var viewModel = {\n                groupId: ko.observable(0),\n                disableIndexPage: ko.observable(),\n                setExamStartStatus: ko.observable(),\n                redirectUrl: ko.observable(\"\"),\n                login: ko.observable(\"\"),\n                personnelNumber: ko.observable(\"\"),\n                fullName: ko.observable(\"\"),\n                email: ko.observable(\"\"),\n                organization: ko.observable(\"\"),\n                position: ko.observable(\"\"),\n\n                submit: function() {\n                    if (settingsForm.valid()) {\n                        setGroupId();\n                        $.post(\n                            settingsForm.attr(\"action\"),\n                            settingsForm.serialize(),\n                            function() {\n                                $.Calvanex.showSuccess(successMessage);\n                            }\n                        );\n                    }\n                    return false;\n                },\n                exportDebugPackage: function() {\n                    $('#export-debug-package-dialog').olimpdialog('open');\n                }\n            };\n\n            $.post('");

#line 202 "/Views/LmsIntegrationSettings/Index.aspx"
            // Resolves the GetLmsIntegrationSettings action, whose POST response fills every
            // observable.
            @__output.Write(Url.Action("GetLmsIntegrationSettings"));

#line default
#line hidden
            // applyBindings runs right after the settings request is sent, so inputs start from
            // the observables' defaults and update when the response arrives. setGroupId takes the
            // last item's id, so items with ids 1, 4 and 9 give GroupId 9. An empty or missing
            // list leaves GroupId unchanged.
            @__output.Write("', {}, function (response) {\n                viewModel.groupId(response.GroupId);\n                viewModel.disableIndexPage(response.DisableIndexPage);\n                viewModel.setExamStartStatus(response.SetExamStartStatus);\n                viewModel.redirectUrl(response.RedirectUrl);\n                viewModel.login(response.Login);\n                viewModel.personnelNumber(response.PersonnelNumber);\n                viewModel.fullName(response.FullName);\n                viewModel.email(response.Email);\n                viewModel.organization(response.Organization);\n                viewModel.position(response.Position);\n            });\n\n            ko.applyBindings(viewModel, settingsForm[0]);\n\n            function setGroupId() {\n                var groupsView = $(\"#scrolling-group-view\")[0];\n                var items = groupsView.items;\n                if (items && items.length > 0) {\n                    var id = items[items.length - 1].id;\n                    $('#GroupId').val(id);\n                }\n            }\n        });\n    </script>\n");
        }

        /// <summary>
        /// The content is produced by the render delegate instead of child controls, so
        /// __Render_Content1 writes everything inside this placeholder.
        /// </summary>
        private void @__BuildControl_Content1(System.Web.UI.Control @__ctrl)
        {

#line 1 "/Views/LmsIntegrationSettings/Index.aspx"
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content1));

#line default
#line hidden
        }

        /// <summary>
        /// Steps in order: base setup, string resource pointer, control tree (master page and
        /// content template), file dependencies, then input validation.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.LmsIntegration.Views.LmsIntegrationSettings.IndexPage.@__fileDependencies);
            // Turns on request validation, so potentially dangerous values in form, query string
            // or cookies raise an exception when they are first read.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns the same constant for every instance, so all of them report one type hash.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1310301334;
        }
    }


#line default
#line hidden
}
