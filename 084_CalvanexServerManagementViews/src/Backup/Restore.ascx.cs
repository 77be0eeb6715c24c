/*
 * Renders the restore section. It shows a dropdown of backup folders bound to SelectedBackup
 * inside a POST form, then a restore button, then an inline script that drives the restore. The
 * script keeps the button disabled while no backup is selected and asks for confirmation on click.
 * Once confirmed, it posts the selection to the Restore action by AJAX and disables the page's
 * save and backup buttons. It then polls the service state every four seconds and clicks the
 * logout link once the service reports it is alive. Routed URLs and localized texts are written
 * into the script text as it is emitted.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.ServerManagement.ViewModels;
using I18NText = Calvanex.I18N.Calvanex;

namespace Calvanex.ServerManagement.Views.Backup
{
    public class RestoreUserControl : ViewUserControl<BackupRestoreViewModel>
    {
        public RestoreUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Backup/Restore.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The control has no child controls, so registering RenderView as its render delegate
            // makes it write all of its output directly.
            SetRenderMethodDelegate(RenderView);
        }

        private void RenderView(HtmlTextWriter output, Control container)
        {
            output.Write("<table class=\"form-table\">\n" +
                         "\t<tr class=\"first\">\t\n" +
                         "\t\t<th>");
            output.Write(I18NText.ServerManagement.PathBackUpFile);
            output.Write("</th>\n" +
                         "\t\t<td>\n" +
                         "\t\t\t");

            // Disposing the form writes the closing form tag, so only the validation message and
            // the dropdown sit inside the form element. The restore button in the next row is
            // rendered after the form has closed. autocomplete is turned off for the form.
            using (Html.BeginForm("Restore", "Backup", FormMethod.Post, new { id = "restore-form", autocomplete = "off" }))
            {
                output.Write("<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.SelectedBackup));
                output.Write("</div>\n" +
                             "\t\t\t\t");
                // The option label renders an option with an empty value, which the script treats
                // as "nothing selected". onchange calls callChangefunc, which enables or disables
                // the restore button to match.
                output.Write(Html.DropDownListFor(
                    m => m.SelectedBackup,
                    Model.BackupFolders,
                    I18NText.Backup.BackupSelect,
                    new { id = "backup-file-name", onchange = "callChangefunc()" }));
                output.Write("\t\t\t\n" +
                             "\t\t\t");
            }

            output.Write("</td>\n" +
                         "\t</tr>\n" +
                         "\t<tr class=\"last\">\n" +
                         "\t\t<td colspan=\"2\">\n" +
                         "            <button id=\"restore-button\" type=\"submit\">");
            output.Write(I18NText.Backup.Restore);
            // On DOM ready, the select becomes a combobox and the restore button starts disabled
            // if the current value is empty. StartRestore shows the loader, disables the restore
            // button and the other controls, and fires the POST without handling its response.
            // global: false keeps jQuery's global AJAX handlers from reacting to these requests.
            output.Write("</button>\n" +
                         "\t\t</td>\n" +
                         "\t</tr>\n" +
                         "</table>\n" +
                         "\n" +
                         "<script type=\"text/javascript\">\n" +
                         "    var restoreNotifyId = $.Calvanex.notifyId();\n" +
                         "\n" +
                         "    $(function () {\n" +
                         "        $('.form-table select').combobox();\n" +
                         "\n" +
                         "        if ($('#backup-file-name').val() === \"\") {\n" +
                         "            disableRestoreButton(true);\n" +
                         "        }\n" +
                         "        \n" +
                         "        var onConfirmRestore = function (e) {\n" +
                         "            if (e.originalEvent.detail\n" +
                         "                && e.originalEvent.detail.id\n" +
                         "                && e.originalEvent.detail.id == 'notify-calvanex-admin-restore')\n" +
                         "                StartRestore();\n" +
                         "        };\n" +
                         "\n" +
                         "        function StartRestore() {\n" +
                         "            $.Calvanex.showLoader();\n" +
                         "            disableRestoreButton(true);\n" +
                         "            disableControls(true);\n" +
                         "            $.ajax({\n" +
                         "                url: '");
            // Resolved at render time, so the script posts to the routed URL of the Restore action
            // on the Backup controller.
            output.Write(Url.Action("Restore", "Backup"));
            output.Write("',\n" +
                         "                data: { SelectedBackup: $('#backup-file-name').val() },\n" +
                         "                type: 'POST',\n" +
                         "                global: false\n" +
                         "            });\n" +
                         "\n" +
                         "            setInterval(function () {\n" +
                         "                $.ajax({\n" +
                         "                    url: '");
            // area is set to an empty string so the GetState URL resolves to the Service
            // controller outside any area, not in the current one.
            output.Write(Url.Action("GetState", "Service", new { area = string.Empty }));
            // Every 4000 ms GetState is posted and JSON is expected back. Only a response whose
            // IsAlive is exactly true triggers a click on #logout-link. Failed or false responses
            // just wait for the next tick.
            output.Write("',\n" +
                         "                    success: function (state) {\n" +
                         "                        if (state && state.IsAlive === true) {\n" +
                         "                            $('#logout-link').trigger('click');\n" +
                         "                        }\n" +
                         "                    },\n" +
                         "                    dataType: 'json',\n" +
                         "                    type: 'POST',\n" +
                         "                    global: false\n" +
                         "                });\n" +
                         "            }, 4000);\n" +
                         "        }\n" +
                         "\n" +
                         "        $(\"#restore-button\").on('click', function (e) {\n" +
                         "            e.stopPropagation();\n" +
                         "            if (!$('#restore-form').valid())\n" +
                         "                return;\n" +
                         "\n" +
                         "            $.Calvanex.showConfirmNotify(restoreNotifyId, '");
            // Clicking first validates restore-form. The confirmation callback starts the restore
            // only when the event's detail.id equals 'notify-calvanex-admin-restore', so
            // confirmations of other notifications are ignored.
            output.Write(I18NText.Backup.СonfirmRestore);
            // The confirm helper receives the notify id, the callback and 'restore', and the
            // button plugin is applied to the restore button. disableRestoreButton always sets the
            // disabled property and the two disabled CSS classes together, so the button looks and
            // acts disabled at once. disableControls applies the same pair to #save-button and
            // #backup-button. This control does not render them, and on an empty jQuery selection
            // these calls do nothing.
            output.Write("', onConfirmRestore, 'restore');\n" +
                         "        }).olimpbutton();\n" +
                         "    });\n" +
                         "\n" +
                         "\tfunction callChangefunc() {\n" +
                         "        if ($('#backup-file-name').val() === \"\") {\n" +
                         "            disableRestoreButton(true);\n" +
                         "        }\n" +
                         "        else {\n" +
                         "            disableRestoreButton(false);\n" +
                         "        }\n" +
                         "    }\n" +
                         "\n" +
                         "    function disableRestoreButton(disable) {\n" +
                         "        $(\"#restore-button\").prop('disabled', disable);\n" +
                         "        if (disable)\n" +
                         "            $(\"#restore-button\").addClass(\"ui-olimpbutton-disabled ui-state-disabled\");\n" +
                         "        else\n" +
                         "            $(\"#restore-button\").removeClass(\"ui-olimpbutton-disabled ui-state-disabled\");\n" +
                         "    }\n" +
                         "\n" +
                         "    function disableControls(disable) {\n" +
                         "        $(\"#save-button\").prop('disabled', disable);\n" +
                         "        $(\"#backup-button\").prop('disabled', disable);\n" +
                         "        if (disable) {\n" +
                         "            $(\"#save-button\").addClass('ui-olimpbutton-disabled ui-state-disabled');\n" +
                         "            $(\"#backup-button\").addClass('ui-olimpbutton-disabled ui-state-disabled');\n" +
                         "        }\n" +
                         "        else {\n" +
                         "            $(\"#save-button\").removeClass('ui-olimpbutton-disabled ui-state-disabled');\n" +
                         "            $(\"#backup-button\").removeClass('ui-olimpbutton-disabled ui-state-disabled');\n" +
                         "        }\n" +
                         "    }\n" +
                         "</script>\t");
        }
    }
}
