/*
 * Renders the backup settings page bound to a BackupSettingsViewModel inside the ServerManagement
 * master page, filling two placeholders: one with a script block and one with the settings form,
 * the action buttons and the restore section. The Save button posts the five settings after client
 * validation. The Create backup button posts a request, then polls the GetBackupStatus action
 * until the reported status is finished, reloading the restore section on success. The script
 * looks up elements by the ids written in the form markup (IsBackup, BackupPeriod, BackupTime,
 * IsBackupMaterials, BackupRemovalPeriod, create-backup-btn-id, restore_block), so renaming an id
 * on one side breaks the other.
 */
namespace Calvanex.ServerManagement.Views.Backup
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using Calvanex.Core.Mvc;
    using Calvanex.ServerManagement.ViewModels;
    
    
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.BackupSettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #line hidden
        
        /// <summary>
        /// Static, so the dependency list below is computed by the first instance and reused by
        /// later ones.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Shared by all instances through the AutoHandlers property.
        /// </summary>
        private static int @__autoHandlers;
        
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Backup/Index.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[] {
                        "/Views/Shared/ServerManagement.master",
                        "~/Views/Backup/Index.aspx"};
                IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                IndexPage.@__initialized = true;
            }
        }
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return IndexPage.@__autoHandlers;
            }
            set {
                IndexPage.@__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Registers the script template for the Js placeholder and the form template for the
        /// Content placeholder, in markup order. The two literal controls carry the whitespace that
        /// sits between and after the content blocks, added as parsed children of the page.
        /// </summary>
        private System.Web.UI.TemplateControl @__BuildControlTree(IndexPage @__ctrl) {
            @__ctrl.MasterPageFile = "/Views/Shared/ServerManagement.master";
            this.InitializeCulture();
            @__ctrl.AddContentTemplate("Calvanex_ServerManagement_Js", new System.Web.UI.CompiledTemplateBuilder(@__ctrl.@__BuildControl__bctrl_3));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(@__ctrl.@__BuildControl__bctrl_4));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            return @__ctrl;
        }
        
        private void @__Render__bctrl_3(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // statusURL is the polling endpoint reused by every status check. Url.Action resolves
            // each endpoint from the routes at render time, so the script holds route-based URLs
            // rather than fixed strings.
            @__output.Write("\n    <script type=\"text/javascript\">\n        var statusURL = \'");
            @__output.Write(Url.Action("GetBackupStatus", "Backup"));
            // handle_result treats a null state as the end and restores the UI. A finished state
            // also restores the UI, then either shows the success message and reloads
            // restore_block from the Restore action, or shows the error message. Any other state
            // schedules another status check through checkStateAfter2Sec with handle_result as the
            // callback, so polling continues until Finished is set.
            @__output.Write("\';\n        function ResetUI() {\n            $.Calvanex.hideLoader();\n" +
                    "            $(\"#create-backup-btn-id\").prop(\'disabled\', false);\n        }\n\n" +
                    "        var handle_result = function (state) {\n            if (state == null)\n" +
                    "                ResetUI();\n            else if (state.status.Finished) {\n" +
                    "                ResetUI();\n                if (state.status.Success) {\n" +
                    "                    $.Calvanex.showSuccess(state.status.Message);\n" +
                    "                    $(\'#restore_block\').load(\'");
            @__output.Write(Url.Action("Restore", "Backup"));
            @__output.Write("\');\n                } else {\n                    $.Calvanex.showMessage(\'error\', state.status.Message);\n" +
                    "                }\n            }\n            else\n" +
                    "                $.Calvanex.checkStateAfter2Sec(handle_result, statusURL);\n        };\n\n" +
                    "        function SaveSettings() {\n            if (!$(\"#main\").find(\'form\').valid()) return;\n" +
                    "            $.post(\'");
            @__output.Write(Url.Action("SaveSettings", "Backup"));
            // SaveSettings returns early when jQuery validation fails on the form inside #main.
            // Checkboxes send their checked state rather than their value, and the success
            // callback is null, so the JSON reply is not acted on.
            @__output.Write("\', {\n                IsBackup: $(\"#IsBackup\")[0].checked,\n                BackupPerio" +
                    "d: $(\"#BackupPeriod\").val(),\n                BackupTime: $(\"#BackupTime\").val(" +
                    "),\n                IsBackupMaterials: $(\"#IsBackupMaterials\")[0].checked,\n   " +
                    "             BackupRemovalPeriod: $(\"#BackupRemovalPeriod\").val()\n            }" +
                    ", null, \'json\');\n        };\n\n        function CreateBackup() {\n            $" +
                    ".Calvanex.showLoader();\n            $(\"#create-backup-btn-id\").prop(\'disabled\', true" +
                    ");\n            $.post(\'");
            @__output.Write(Url.Action("CreateBackup", "Backup"));
            // CreateBackup disables its button before posting so it cannot be clicked again while
            // a backup is pending. ResetUI re-enables it on a failed request, on a reply without
            // successMessage, or when polling ends. The ready handler and the IsBackup click
            // handler apply the same rule: BackupPeriod and BackupTime are editable only while
            // IsBackup is checked.
            @__output.Write("\', {\n                isBackupMaterials: $(\"#IsBackupMaterials\")[0].che" +
                    "cked\n            })\n            .done(function (data) {\n                if (da" +
                    "ta.status.successMessage) {\n                    $.Calvanex.showSuccess(data.status." +
                    "successMessage);\n                    $.Calvanex.checkStateAfter2Sec(handle_result, " +
                    "statusURL);\n                }\n                else {\n                    ResetUI" +
                    "();\n                    if (data.status.errorMessage)\n                        $.O" +
                    "limp.showError(data.status.errorMessage);\n                }\n            })\n" +
                    "            .fail(function () {\n                ResetUI();\n            });\n   " +
                    "     };\n\n        $(function () {\n            if ($(\"#IsBackup\")[0].checked) " +
                    "{\n                $(\"#BackupPeriod\").prop(\"disabled\", false);\n                $(\"" +
                    "#BackupTime\").prop(\"disabled\", false);\n            } else {\n                $(\"#B" +
                    "ackupPeriod\").prop(\"disabled\", true);\n                $(\"#BackupTime\").prop(\"disab" +
                    "led\", true);\n            }\n\n            $(\"#IsBackup\").click(function () {\n    " +
                    "            if ($(\"#IsBackup\")[0].checked) {\n                    $(\"#BackupPeriod" +
                    "\").prop(\"disabled\", false);\n                    $(\"#BackupTime\").prop(\"disabled\", f" +
                    "alse);\n                } else {\n                    $(\"#BackupPeriod\").prop(\"di" +
                    "sabled\", true);\n                    $(\"#BackupTime\").prop(\"disabled\", true);\n     " +
                    "           }\n            });\n        })\n    </script>\n");
        }
        
        private void @__BuildControl__bctrl_3(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_3));
        }
        
        /// <summary>
        /// Writes the settings form, the Save and Create backup buttons, and the restore section
        /// that the script later refreshes.
        /// </summary>
        private void @__Render__bctrl_4(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            // BeginForm with null action and controller targets the current route's URL. The using
            // block closes the form tag at its end, so the buttons written afterwards sit outside
            // the form and only run their script handlers instead of submitting it.
            // EnableClientValidation turns on client-side validation output for this view, which
            // the script's valid() call relies on.
            using (Html.BeginForm(null, null)) {
                Html.EnableClientValidation();
                @__output.Write("<div class=\"block\">\n            <table class=\"form-table\">\n                <t" +
                        "r class=\"first\">\n                    <th><h1>");
                @__output.Write(Calvanex.ServerManagement.I18N.Backup.BackupTitle);
                @__output.Write("</h1></th>\n                    <td></td>\n                </tr>\n    " +
                        "            <tr>\n                    <th>");
                @__output.Write(Html.LabelFor(m=>m.IsBackup));
                @__output.Write("</th>\n                    <td class=\"checkbox\">\n                     " +
                        "   ");
                // The Name attribute keeps the posted field name at IsBackup. CheckBoxFor also
                // writes a hidden input with that name, so an unchecked box still posts false.
                @__output.Write(Html.CheckBoxFor(m=>m.IsBackup, new {Name = "IsBackup"}));
                @__output.Write("\n                    </td>\n                </tr>\n                <tr>\n  " +
                        "                  <th>");
                @__output.Write(Html.LabelFor(m=>m.BackupPeriod));
                @__output.Write("</th>\n                    <td>\n                        <div class=\"ol" +
                        "imp-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m=>m.BackupPeriod));
                @__output.Write("</div>\n                        ");
                @__output.Write(Html.TextBoxFor(m=>m.BackupPeriod));
                @__output.Write("\n                    </td>\n                </tr>\n                <tr>\n" +
                        "                    <th>");
                @__output.Write(Html.LabelFor(m=>m.BackupTime));
                @__output.Write("</th>\n                    <td>\n                        <div class=\"ol" +
                        "imp-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m=>m.BackupTime));
                // BackupTime is written by hand as an HTML time input rather than through
                // TextBoxFor, so its value must be formatted as 24-hour HH:mm. For example, 3:05
                // in the afternoon is written as 15:05.
                @__output.Write("</div>\n                        <input type=\"time\" id=\"BackupTime\" name" +
                        "=\"BackupTime\" value=\"");
                @__output.Write(Model.BackupTime.ToString("HH:mm"));
                @__output.Write("\">\n                    </td>\n                </tr>\n                <tr>" +
                        "\n                    <th>");
                @__output.Write(Html.LabelFor(m=>m.IsBackupMaterials));
                @__output.Write("</th>\n                    <td class=\"checkbox\">\n                     " +
                        "   ");
                @__output.Write(Html.CheckBoxFor(m=>m.IsBackupMaterials, new {Name = "IsBackupMaterials"}));
                @__output.Write("\n                    </td>\n                </tr>\n                <tr " +
                        "class=\"last\">\n                    <th>");
                @__output.Write(Html.LabelFor(m=>m.BackupRemovalPeriod));
                @__output.Write("</th>\n                    <td>\n                        <div class=\"ol" +
                        "imp-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m=>m.BackupRemovalPeriod));
                @__output.Write("</div>\n                        ");
                @__output.Write(Html.TextBoxFor(m=>m.BackupRemovalPeriod));
                @__output.Write("\n                    </td>\n                </tr>\n            </table>\n" +
                        "        </div>\n    ");
            }
            // Both buttons call script functions defined in the Js template, so that template must
            // be rendered on the same page.
            @__output.Write("<button class=\"calvanex-button\" onclick=\"SaveSettings()\"> ");
            @__output.Write(Calvanex.I18N.PlatformShared.Save);
            @__output.Write("</button>\n    <button id=\"create-backup-btn-id\" class=\"calvanex-button\" oncl" +
                    "ick=\"CreateBackup()\"> ");
            @__output.Write(Calvanex.ServerManagement.I18N.Backup.CreateBackup);
            @__output.Write("</button>\n    \n    <h1 style=\"margin-top: 8px;\">");
            @__output.Write(Calvanex.ServerManagement.I18N.Backup.BackupRestoreTitle);
            @__output.Write("</h1>\n    <div class=\"tip\">");
            @__output.Write(Calvanex.ServerManagement.I18N.Backup.BackupRestoreTip);
            @__output.Write("</div>\t\n\t<div id=\"restore_block\">");
            // RenderAction writes the Restore action's output straight into the response at this
            // point. After a successful backup, the script replaces this same block by loading
            // that action again.
            Html.RenderAction("Restore");
            @__output.Write("</div>\n\n");
        }
        
        private void @__BuildControl__bctrl_4(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_4));
        }
        
        /// <summary>
        /// Same order as the other view pages: base setup, string resources, control tree, then the
        /// dependencies computed once in the constructor.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(IndexPage.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed constant that differs from the one returned by the About page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1723236394;
        }
    }
}
