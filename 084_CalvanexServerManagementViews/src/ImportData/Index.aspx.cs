/*
 * Renders the data import form inside the ServerManagement master page, along with the client
 * script that drives it. The page registers BuildContent as the template for one content
 * placeholder, and BuildContent only attaches RenderContent, so all markup is written at render
 * time from the ImportDataViewModel. The script does not submit the form. It collects the checkbox
 * states, the node, and either the chosen .zip uploads or a server import folder into a FormData
 * object. It posts that to the Import action, then polls a service state action every ten seconds
 * until the state reports alive.
 */
namespace Calvanex.ServerManagement.Views.ImportData
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Dynamic;

    using Calvanex.ServerManagement.ViewModels;
    using Calvanex.Core.Mvc;

    using Texts = global::Calvanex.I18N.Calvanex.ImportData;

    /// <summary>
    /// Page bound to ImportDataViewModel. Its Model supplies the node list, import folders and the
    /// values that the helpers below render.
    /// </summary>
    public class IndexPage : CalvanexViewPage<ImportDataViewModel>
    {
        public IndexPage()
        {
            // Sets the page's app-relative virtual path, which the page uses as its own location
            // when resolving relative paths.
            AppRelativeVirtualPath = "~/Views/ImportData/Index.aspx";
        }

        /// <summary>
        /// Runs before the page lifecycle events. MasterPageFile may only be assigned this early
        /// (PreInit or before), otherwise ASP.NET throws InvalidOperationException.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/ServerManagement.master";
            InitializeCulture();
            // The string key must match the ID of a content placeholder in the master page. That
            // placeholder receives whatever BuildContent produces.
            AddContentTemplate("Calvanex_ServerManagement_Content", new CompiledTemplateBuilder(BuildContent));
            // Turns on request validation, so reading form, query string or cookie values later in
            // the request validates them.
            Request.ValidateInput();
        }

        private void BuildContent(Control container)
        {
            // No child controls are added. The container's output comes entirely from the
            // RenderContent delegate when the container renders.
            container.SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// Writes the whole content region in one pass. Element ids written here
        /// (load-huge-archives, import-file-name, files, include-*, import-button, NodeId) are the
        /// hooks that the embedded script looks up, so renaming any of them breaks the client
        /// logic.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // Must run before the helpers below so that their output includes client validation
            // attributes.
            Html.EnableClientValidation();
            output.Write("<h1>");
            output.Write(Texts.Import);
            output.Write("</h1>\n    <div class=\"tip block\">");
            output.Write(Texts.HelpMsg);
            output.Write("</div>\n\n    <table class=\"form-table\">\n        \n    ");

            // The node row is written only when ExcludeForValritia is false. When it is omitted,
            // the next row carries the "first" class instead (see the branch below).
            if (!Model.ExcludeForValritia)
            {
                output.Write("<tr class=\"first\">\n        <th>\n            ");
                output.Write(Texts.Node);
                output.Write("\n        </th>\n        <td>\n            ");
                // DropDownListFor derives the id "NodeId" from the expression. The script reads
                // the selected value through "#NodeId :selected". The edit-combobox class is what
                // the script's combobox() call targets.
                output.Write(Html.DropDownListFor(m => m.NodeId, Model.AllNodes, new Dictionary<string, object>
                {
                    { "data-bind", "value: nodeId" },
                    { "class", "edit-combobox" }
                }));
                output.Write("\n        </td>\n    </tr>\n        \n    ");
            }

            output.Write("<tr \r\n        ");
            // Mirrors the condition above, so exactly one of the two rows gets class="first".
            if (Model.ExcludeForValritia)
            {
                output.Write("class=\"first\"");
            }
            output.Write("\r\n        >\n    <tr>\n        <th>\n            ");
            output.Write(Texts.LoadHugeArchives);
            // The load-huge-archives checkbox switches between the two file rows that follow.
            // Checked shows the server-folder row (loadHugeArchives). Unchecked shows the upload
            // row (loadSmallArchives), which is the initial state because the folder row starts
            // hidden.
            output.Write("\n        </th>\n        <td class=\"checkbox\">\n            <input type=\"checkbox\" id =\"load-huge-archives\">\n        </td>\n    </tr>\n    <tr id=\"loadHugeArchives\" style=\"display: none\">\n        <th>\n            ");
            output.Write(Texts.Files);
            output.Write("\n        </th>\n        <td>\n            <div class=\"tip\">\n                ");
            output.Write(Texts.HugeArchivesInfo);
            output.Write("\n            </div>\n\t\t\t");
            // The option label Texts.NotChecked renders as an empty-valued first option.
            // setImportButtonVisible disables the import button while huge archives are chosen and
            // that empty option is selected.
            output.Write(Html.DropDownListFor(m => m.SelectedImportFolder, Model.ImportFolders, Texts.NotChecked,
                new { id = "import-file-name", onchange = "setImportButtonVisible()" }));
            output.Write("\t\n        </td>\n    </tr>\n    <tr id=\"loadSmallArchives\">\n        <th>\n            ");
            output.Write(Texts.Files);
            output.Write("\n        </th>\n        <td>\n            ");
            // The expression name gives the input the id "files". In upload mode the script reads
            // the selected File objects from that element.
            output.Write(Html.TextBoxFor(m => m.files, new { type = "file", multiple = "multiple" }));
            output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>\n            ");
            output.Write(Texts.Employees);
            output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
            // The explicit ids replace the expression-derived ones so the script can read each
            // checkbox with prop('checked') and send it as true/false.
            output.Write(Html.CheckBoxFor(m => m.IncludeEmployes, new Dictionary<string, object> { { "id", "include-employees" } }));
            output.Write("\n        </td>\n    </tr>\n    \n    <tr>\n        <th>\n            ");
            output.Write(Texts.ProfileAndSettings);
            output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
            output.Write(Html.CheckBoxFor(m => m.IncludeProfile, new Dictionary<string, object> { { "id", "include-profile" } }));
            output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>\n            ");
            output.Write(Texts.AllowGenProfilesBasedOnCatalogTitle);
            output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
            output.Write(Html.CheckBoxFor(m => m.AllowGenProfilesBasedOnCatalogue, new Dictionary<string, object> { { "id", "allow-gen-profiles-based-on-catalogue" } }));
            output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>\n            ");
            output.Write(Texts.Courses);
            output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
            output.Write(Html.CheckBoxFor(m => m.IncludeCourses, new Dictionary<string, object> { { "id", "include-courses" } }));
            output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>\n            ");
            output.Write(Texts.Attempts);
            output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
            output.Write(Html.CheckBoxFor(m => m.IncludeAttempts, new Dictionary<string, object> { { "id", "include-attempts" } }));
            output.Write("\n        </td>\n    </tr>\n     <tr>\n        <th>\n             ");
            output.Write(Texts.PrepareResult);
            output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
            output.Write(Html.CheckBoxFor(m => m.IncludePrepareResults, new Dictionary<string, object> { { "id", "include-prepareresults" } }));
            output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>\n            ");
            output.Write(Texts.SystemUsers);
            output.Write("\n        </th>\n        <td class=\"checkbox\">\n            ");
            output.Write(Html.CheckBoxFor(m => m.IncludeSystemUsers, new Dictionary<string, object> { { "id", "include-systemuser" } }));
            output.Write("\n        </td>\n    </tr>\n    <tr class=\"last\">\n        <td colspan=\"2\">\n            <button id=\"import-button\" type=\"submit\">");
            output.Write(Texts.Import);
            // In upload mode, the script first warns and stops if no input on the page is checked,
            // then requires at least one file. Each file name must end in .zip,
            // case-insensitively. For example, a.zip and b.ZIP are appended as UploadedFiles0 and
            // UploadedFiles1 with FilesCount 2, while a single c.rar stops the upload with an
            // error. In huge-archive mode, no file checks run.
            output.Write("</button>\n        </td> \n    </tr>\t\n</table>\n\n<script type=\"text/javascript\">\n    $(function () {\n        $('.edit-combobox').combobox();\n\n        $('#load-huge-archives').on('click', function () {\n            var isChecked = $('#load-huge-archives').is(':checked');\n            setImportButtonVisible();\n\n            if (isChecked) {\n                $('#loadHugeArchives').show();\n                $('#loadSmallArchives').hide();\n            } else {\n                $('#loadHugeArchives').hide();\n                $('#loadSmallArchives').show();\n            }\n        });\n\n        $(\"#import-button\").olimpbutton().on('click', function () {\n            var formData = new FormData();\n            var loadHugeArchivesChecked = $('#load-huge-archives').is(':checked');\n\n            if (!loadHugeArchivesChecked) {\n                var files = $(\"#files\").get(0).files;\n                var filesCount = files.length;\n\n                if ($('input:checked').length === 0) {\n                    $.Calvanex.showMessageNotify(\n                        $.Calvanex.messageNotifyType.warning,\n                        \"");
            output.Write(Texts.NotChecked);
            output.Write("\"\n                    );\n                    return;\n                }\n\n                if (filesCount > 0) {\n                    $.Calvanex.showLoader();\n                    for (var i = 0; i < filesCount; ++i) {\n                        if (!(/\\.zip$/ig).test(files[i].name)) {\n                            $.Calvanex.hideLoader();\n                            $.Calvanex.showMessageNotify(\n                                $.Calvanex.messageNotifyType.error,\n                                \"");
            output.Write(Texts.ErrorFormat);
            output.Write("\"\n                            );\n                            return;\n                        }\n                        formData.append('UploadedFiles' + i, files[i]);\n                    }\n                } else {\n                    $.Calvanex.showMessageNotify(\n                        $.Calvanex.messageNotifyType.warning,\n                        \"");
            output.Write(Texts.FilesEmpty);
            // After the checkbox values, the node and the chosen folder are appended. checkState
            // posts to the state action: IsAlive true ends the wait with the returned message,
            // while any other answer or a failed request schedules another check 10000 ms later.
            // The retries have no limit.
            output.Write("\"\n                    );\n                    return;\n                }\n                formData.append('FilesCount', filesCount);\n            } else {\n                $.Calvanex.showLoader();\n            }\n\n            formData.append('IncludeEmployes', $('#include-employees').prop('checked'));\n            formData.append('IncludeProfile', $('#include-profile').prop('checked'));\n            formData.append('AllowGenProfilesBasedOnCatalogue', $('#allow-gen-profiles-based-on-catalogue').prop('checked'));\n            formData.append('IncludeCourses', $('#include-courses').prop('checked'));\n            formData.append('IncludeAttempts', $('#include-attempts').prop('checked'));\n            formData.append('IncludePrepareResults', $('#include-prepareresults').prop('checked'));\n            formData.append('IncludeSystemUsers', $('#include-systemuser').prop('checked'));\n            formData.append('NodeId', $('#NodeId :selected').val());\n            formData.append('SelectedImportFolder', $('#import-file-name').val());\n            formData.append('LoadHugeArchives', loadHugeArchivesChecked);\n            \n            function checkState() {\n                $.ajax({\n                    url: '");
            // An empty area makes the URL resolve to the Service controller outside any current
            // area.
            output.Write(Url.Action("GetStateWithMassage", "Service", new { area = string.Empty }));
            output.Write("',\n                    success: function(state) {\n                        if (state.IsAlive === true) {\n                            $.Calvanex.hideLoader();\n                            $.Calvanex.showMessageNotify(\n                                $.Calvanex.messageNotifyType.success,\n                                state.Message\n                            );\n                        } else {\n                            checkStateAfter10Sec();\n                        }\n                    },\n                    dataType: 'json',\n                    type: 'POST',\n                    global: false\n                }).fail(function() {\n                    checkStateAfter10Sec();\n                });\n            }\n\n            function checkStateAfter10Sec() {\n                setTimeout(function() {\n                    checkState();\n                }, 10000);\n            }\n\n            $.ajax({\n                url: '");
            // With no controller given, the URL uses the controller from the current route values.
            output.Write(Url.Action("Import"));
            // contentType and processData are false so jQuery sends the FormData as multipart with
            // the file parts intact. If Success is false, the loader is hidden and the server
            // message is shown. If Success is true, or if the request itself fails, polling starts
            // after 10 seconds. The helper functions at the end toggle both the disabled property
            // and the two styling classes, so the button looks and acts disabled together.
            output.Write("',\n                data: formData,\n                type: 'POST',\n                contentType: false,\n                processData: false,\n                global: false,\n                success: function (response) {\n                    if (response.Success === true) {\n                        checkStateAfter10Sec();\n                    } else {\n                        $.Calvanex.hideLoader();\n                        $.Calvanex.showMessageNotify(\n                            $.Calvanex.messageNotifyType.error,\n                            response.Message\n                        );\n                    }\n                }\n            }).fail(function () {\n                checkStateAfter10Sec();\n            });\n        });\n    });\n\n    function setImportButtonVisible() {\n        if ($('#load-huge-archives').is(':checked') && $('#import-file-name').val() === \"\") {\n            disableRestoreButton();\n        }\n        else {\n            enableRestoreButton();\n        }\n    }\n\n    function disableRestoreButton() {\n        $(\"#import-button\").prop('disabled', true);\n        document.getElementById(\"import-button\").classList.add(\"ui-olimpbutton-disabled\");\n        document.getElementById(\"import-button\").classList.add(\"ui-state-disabled\");\n    }\n\n    function enableRestoreButton() {\n        $(\"#import-button\").prop('disabled', false);\n        document.getElementById(\"import-button\").classList.remove(\"ui-olimpbutton-disabled\");\n        document.getElementById(\"import-button\").classList.remove(\"ui-state-disabled\");\n    }\n</script>\n\n");
        }
    }

}
