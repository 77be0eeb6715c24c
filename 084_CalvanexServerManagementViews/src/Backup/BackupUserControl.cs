/*
 * Renders the backup settings form, a save button and a manual-backup button, and emits an inline
 * script that saves settings over AJAX, starts a backup and polls the server until it reports the
 * backup as done. FrameworkInitialize registers __RenderTree as the render delegate, so all markup
 * is written from the BackupIndexViewModel in Model when the control renders. The HTML helpers
 * derive element ids from model properties, and the script reads those same ids as literals, so
 * the two must stay matched. When the model says a backup is already started, the page locks
 * itself on load and resumes polling.
 */
namespace Calvanex.ServerManagement.Views.Backup
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using Calvanex.ServerManagement.ViewModels;
    using Calvanex.I18N;
    
    
    /// <summary>
    /// Strongly typed user control: Model is a BackupIndexViewModel, and the helper lambdas below
    /// bind to its properties.
    /// </summary>
    public class BackupUserControl : System.Web.Mvc.ViewUserControl<Calvanex.ServerManagement.ViewModels.BackupIndexViewModel>
    {
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;
        public BackupUserControl() {
            // Ties the control to its view path so the framework resolves it as that .ascx.
            this.AppRelativeVirtualPath = "~/Views/Backup/Backup.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        /// <summary>
        /// Backed by a static field, so a value set through any instance is seen by every instance.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return BackupUserControl.__autoHandlers;
            }
            set {
                BackupUserControl.__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Explicit cast: throws InvalidCastException if the current profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the markup strictly in document order, interleaving literal HTML with helper
        /// output and model values; the emitted script expects the element ids produced here.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            
             // Disposing the form writes its closing tag, so only the table sits inside the form;
             // the buttons written after this block have no form, and clicking them does not
             // submit anything, as saving goes through the script's saveSettings.
             using (Html.BeginForm("SaveSettings", "Backup", FormMethod.Post, new { @class="backup-edit-form", id="backup-edit-form", autocomplete="off"})) {

                __output.Write("<table class=\"form-table\">\n    <tr class=\"first\">\n        <th>");
                __output.Write(Html.LabelFor(m => m.IsBackup));
                __output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                // CheckBoxFor gives this input the id IsBackup, which the script uses to enable or
                // disable the period and time fields.
                __output.Write(Html.CheckBoxFor(m => m.IsBackup, new Dictionary<string, object>
                {
                    {"Name","IsBackup"}
                }));
                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                __output.Write(Html.LabelFor(m => m.BackupPeriod));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.BackupPeriod));
                __output.Write("</div>\n            ");
                __output.Write(Html.TextBoxFor(m => m.BackupPeriod));
                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                __output.Write(Html.LabelFor(m => m.BackupTime));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.BackupTime));
                // Written by hand rather than with a helper so the time input gets a value in
                // 24-hour HH:mm form, which input type=time expects; for example 2:05 PM is
                // written as 14:05.
                __output.Write("</div>\n            <input type=\"time\" id=\"BackupTime\" name=\"BackupTime\" value=\"");
                __output.Write(this.Model.BackupTime.ToString("HH:mm"));
                __output.Write("\">\n        </td>\n    </tr>\n    <tr>\n        <th>\n            ");
                __output.Write(Html.LabelFor(m => m.IncludeCommercialMaterials));
                __output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
                // The id is overridden so StartBackup and saveSettings can read this checkbox as
                // include-commercial-courses.
                __output.Write(Html.CheckBoxFor(m => m.IncludeCommercialMaterials, new Dictionary<string, object>
                {
                    {"id","include-commercial-courses"}
                }));
                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>\n            ");
                __output.Write(Html.LabelFor(m => m.IncludeCreatedMaterials));
                __output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
                // Same override for the created-materials checkbox, read by the script as
                // include-created-courses.
                __output.Write(Html.CheckBoxFor(m => m.IncludeCreatedMaterials, new Dictionary<string, object>
                {
                    {"id","include-created-courses"}
                }));
                __output.Write("\n        </td>  \n    </tr>\n    <tr>\n        <th>");
                __output.Write(Html.LabelFor(m => m.BackupRemovalPeriod));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.BackupRemovalPeriod));
                __output.Write("</div>\n            ");
                __output.Write(Html.TextBoxFor(m => m.BackupRemovalPeriod));
                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                __output.Write(Html.LabelFor(m => m.Email));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.Email));
                __output.Write("</div>\n            <div>");
                __output.Write(Html.TextBoxFor(m => m.Email));
                __output.Write("</div>\n        </td>\n    </tr>\n</table>\n");
            }

            // The save button calls the page-level saveSettings function defined in the script
            // below.
            __output.Write("<button id=\"save-button\" class=\"calvanex-button\" onclick=\"saveSettings()\"> ");
            __output.Write(global::Calvanex.I18N.Calvanex.Backup.SaveSettings);
            __output.Write("</button>\n<button id=\"backup-button\">");
            __output.Write(global::Calvanex.I18N.Calvanex.Backup.CreateBackup);
            // The notify id is generated once per page load and reused for every backup
            // confirmation; the current UI culture name selects the client-side localization.
            __output.Write("</button>\n            \n<script type=\"text/javascript\">\n    var backupNotifyId = $.Calvanex.notifyId();\n\n    $(function () {\n        window.calvanexLocalizationService.use('");
            __output.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            // handle_result is the polling callback: only a response with Success === true unlocks
            // the UI, reloads #restoreform from the Restore action and shows the message; any
            // other response schedules another status check two seconds later.
            __output.Write("');\n        var backupProcessIsStarted = false;\n        var handle_result = function (data) {\n            if (data && data.Success === true) {\n                lockUI(false);\n                $('#restoreform').load('");
            __output.Write(Url.Action("Restore", "Backup"));
            __output.Write("');\n                $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.success, data.Message);\n                return true;\n            }\n\n            checkStateAfter2Sec(handle_result);\n            return false;\n        };\n\n        ");
            // Decided on the server: the lock-and-poll script is emitted only when the model
            // reports a backup in progress, so reloading the page during a backup keeps the UI
            // locked.
            if(Model.IsStarted) {
                __output.Write("\n            lockUI(true);\n            $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.attention, '");
                __output.Write(global::Calvanex.I18N.Calvanex.Backup.CreateBackupStart);
                __output.Write("');\n            checkStateAfter2Sec(handle_result);\n        ");
            }

            // onConfirmBackup starts the backup only when the confirm event carries the id
            // notify-calvanex-admin-backup; the click handler returns early while
            // backupProcessIsStarted is set, so repeated clicks during a backup do nothing.
            __output.Write("\n\n        var onConfirmBackup =  function (e) {\n            if (e.originalEvent.detail\n                && e.originalEvent.detail.id\n                && e.originalEvent.detail.id == 'notify-calvanex-admin-backup')\n                StartBackup();\n        };\n\n        $(\"#save-button\").olimpbutton();\n\n        $(\"#backup-button\").on('click', function (e) {\n            e.stopPropagation();\n            if (backupProcessIsStarted)\n                return;\n\n            $.Calvanex.showConfirmNotify(backupNotifyId, '");
            __output.Write(global::Calvanex.I18N.Calvanex.Backup.СonfirmBackup);
            __output.Write("', onConfirmBackup, 'backup');\n        }).olimpbutton();\n\n        function StartBackup() {\n\n            lockUI(true);\n\n            $.post('");
            // StartBackup posts the checkbox states to the Backup action; a Success response shows
            // an attention message and starts polling, while an unsuccessful response or a failed
            // request unlocks the UI.
            __output.Write(Url.Action("Backup"));
            // The IsBackup checkbox drives the period and time fields: they are disabled at load
            // when it is unchecked and re-toggled on each click. lockUI sets the in-progress flag,
            // disables the three buttons and shows or hides the loader.
            __output.Write("', {\n                ForAllNodes: $('#backup-for-all-nodes').prop('checked'),\n                IncludeCommercialMaterials: $('#include-commercial-courses').prop('checked'),\n                IncludeCreatedMaterials: $('#include-created-courses').prop('checked')\n            })\n                .done(function (response) {\n                    if (response.Success) {\n                        $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.attention, response.Message);\n                        checkStateAfter2Sec(handle_result);\n                    } else {\n                        lockUI(false);\n                        $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.error, response.Message);\n                    }\n                })\n                .fail(function () {\n                    lockUI(false);\n                });\n        }\n\n        if ($(\"#IsBackup\")[0].checked) {\n            $(\"#BackupPeriod\").prop(\"disabled\", false);\n            $(\"#BackupTime\").prop(\"disabled\", false);\n        } else {\n            $(\"#BackupPeriod\").prop(\"disabled\", true);\n            $(\"#BackupTime\").prop(\"disabled\", true);\n        }\n\n        $(\"#IsBackup\").on('click', function () {\n            if ($(\"#IsBackup\")[0].checked) {\n                $(\"#BackupPeriod\").prop(\"disabled\", false);\n                $(\"#BackupTime\").prop(\"disabled\", false);\n            } else {\n                $(\"#BackupPeriod\").prop(\"disabled\", true);\n                $(\"#BackupTime\").prop(\"disabled\", true);\n            }\n        });\n\n    });\n\n    function lockUI(lock) {\n        backupProcessIsStarted = lock;\n        $(\"#save-button\").prop('disabled', lock);\n        $(\"#backup-button\").prop('disabled', lock);\n        $(\"#restore-button\").prop('disabled', lock);\n\n        if (lock) {\n            $.Calvanex.showLoader();\n            $(\"#save-button\").addClass('ui-olimpbutton-disabled ui-state-disabled');\n            $(\"#backup-button\").addClass('ui-olimpbutton-disabled ui-state-disabled');\n            $(\"#restore-button\").addClass('ui-olimpbutton-disabled ui-state-disabled');\n        } else {\n            $.Calvanex.hideLoader();\n            $(\"#save-button\").removeClass('ui-olimpbutton-disabled ui-state-disabled');\n            $(\"#backup-button\").removeClass('ui-olimpbutton-disabled ui-state-disabled');\n            $(\"#restore-button\").removeClass('ui-olimpbutton-disabled ui-state-disabled');\n        }\n    }\n\n    function saveSettings() {\n        if (!($('#backup-edit-form').valid()))\n            return;\n\n        $.post('");
            // saveSettings stops if jQuery validation rejects the form, then posts every field;
            // this endpoint answers with lowercase status and message, unlike the Success and
            // Message fields read from the backup endpoints.
            __output.Write(Url.Action("SaveSettings", "Backup"));
            __output.Write("', {\n            IsBackup: $(\"#IsBackup\")[0].checked,\n            BackupPeriod: $(\"#BackupPeriod\").val(),\n            BackupTime: $(\"#BackupTime\").val(),\n            BackupRemovalPeriod: $(\"#BackupRemovalPeriod\").val(),\n            IncludeCommercialMaterials: $(\"#include-commercial-courses\")[0].checked,\n            IncludeCreatedMaterials: $(\"#include-created-courses\")[0].checked,\n            Email: $(\"#Email\").val()\n        }, null, 'json')\n            .done(function(data) {\n                if (data.status === 'success') {\n                    $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.success, data.message);\n                } else {\n                    $.Calvanex.showMessageNotify($.Calvanex.messageNotifyType.error, data.message);\n                }\n            });\n    }\n\n    function checkState(success_callback) {\n        $.post('");
            // checkState posts to GetBackupStatus and hands the response to the callback; a failed
            // request schedules a retry through checkStateAfter2Sec, so polling every 2000 ms
            // continues with no retry limit.
            __output.Write(Url.Action("GetBackupStatus"));
            __output.Write("', function (response) {\n            success_callback(response);\n        }).fail(function () {\n            checkStateAfter2Sec(success_callback);\n        });\n    }\n\n    function checkStateAfter2Sec(success_callback) {\n        setTimeout(function () {\n            checkState(success_callback);\n        }, 2000);\n    }\n</script>");
        }

        /// <summary>
        /// Setting a render delegate makes rendering go through __RenderTree, so all markup comes
        /// from that method.
        /// </summary>
        private void __BuildControlTree(BackupUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Order matters: base initialization runs first, then the string resource pointer is set,
        /// then the render delegate is attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
    }
}
