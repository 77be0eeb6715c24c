/*
 * Builds the normative test index page inside the Normative master, with two sections. The scripts
 * section holds two confirmation modals and the client handlers for tickets, deletion and the edit
 * dialog. The content section holds row and cell templates, the edit and upload dialogs, and the
 * tests table. FrameworkInitialize registers two builders, and each builder only attaches a render
 * delegate, so output is written later when the master renders its placeholders. Model permission
 * flags decide which table actions, row actions and dialogs appear. The JavaScript functions
 * written here are the handlers that the action templates bind by name.
 */
namespace Calvanex.Normative.Views.NormativeTest
{
    using global::Calvanex.Core.Mvc;
    using global::Calvanex.I18N;
    using global::Calvanex.Normative.ViewModels;
    using global::Calvanex.UI.Helpers;
    using global::Calvanex.Web.Controllers.Materials;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using CoursesStrings = global::Calvanex.I18N.Calvanex.Courses;
    using NormativeTestStrings = global::Calvanex.I18N.Calvanex.NormativeTest;
    using TestTemplateStrings = global::Calvanex.I18N.Domain.TestTemplate;

    public class IndexPage : CalvanexViewPage<NormativeTestIndexViewModel>
    {
        /// <summary>
        /// This is the master whose content placeholders are filled by the templates registered in
        /// FrameworkInitialize.
        /// </summary>
        private const string MasterPage = "/Views/Shared/Normative.master";

        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/NormativeTest/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            MasterPageFile = MasterPage;
            InitializeCulture();
            AddContentTemplate("Calvanex_Normative_Js", new CompiledTemplateBuilder(BuildScriptsContent));
            AddContentTemplate("Calvanex_Normative_Content", new CompiledTemplateBuilder(BuildMainContent));

            // ValidateInput turns on request validation for form, query string and cookie values.
            // A dangerous-looking value then throws when it is read later in the request.
            Request.ValidateInput();
        }

        /// <summary>
        /// This builder writes nothing itself; the delegate runs only when the master renders the
        /// Calvanex_Normative_Js placeholder.
        /// </summary>
        private void BuildScriptsContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderScripts);
        }

        private void BuildMainContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        /// <summary>
        /// Writes one confirmation modal element. The wrapper id is modalId with 'Wrapper'
        /// appended, and modal-id is modalId itself. For example, 'modalDeleteTestConfirm' gives
        /// the id 'modalDeleteTestConfirmWrapper'. The locale attribute takes the name of the
        /// current UI culture.
        /// </summary>
        private static void WriteModalConfirm(HtmlTextWriter output, string modalId, string message)
        {
            output.Write("<calvanex-modal-confirm\r\n        id=\"" + modalId + "Wrapper\"\r\n        modal-id=\"" + modalId + "\"\r\n        image=\"alert\"\r\n        message=\"");
            output.Write(message);
            output.Write("\"\r\n        optional-message=\"");
            output.Write(PlatformShared.ConfirmAction);
            output.Write("\"\r\n        locale=\"");
            output.Write(CultureInfo.CurrentUICulture.Name);
            output.Write("\"\r\n        cancel-button-title=\"");
            output.Write(PlatformShared.Back);
            output.Write("\"\r\n        confirm-button-title=\"");
            output.Write(CoursesStrings.Continue);
            output.Write("\">\n    </calvanex-modal-confirm>\n\n");
        }

        /// <summary>
        /// Writes the scripts section: client validation, the two modals, and then the
        /// deleteTickets, generateTickets and deleteTest functions. The action templates in
        /// RenderMainContent bind these functions by name, and inside each one 'this' is the row's
        /// view model.
        /// </summary>
        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t");
            Html.EnableClientValidation();

            // These modal ids must match the ids passed to $.Calvanex.showConfirmDialog in the script
            // below.
            WriteModalConfirm(output, "modalDeleteTicketsConfirm", NormativeTestStrings.DeleteTicketsConfirm);
            output.Write("    ");
            WriteModalConfirm(output, "modalDeleteTestConfirm", NormativeTestStrings.DeleteActionConfirm);

            // deleteTickets posts the row Id to DeleteTickets only after the confirm modal runs
            // the action. A 'competitionIsStarted' status shows the server message and leaves the
            // count as it is; any other reply sets CurrentTicketsCount to 0.
            output.Write("\t<script type=\"text/javascript\">\t\n\t\tfunction deleteTickets() {\n            var self = this;\n\t\t\taction = function () {\n                $.post('");
            output.Write(Url.Action("DeleteTickets"));
            output.Write("', { id: self.Id() }, function (data) {\n                    if (data && data.status === 'competitionIsStarted') {\n                        $.Calvanex.showNewError(data.message);\n                        return;\n                    }\n\n                    self.CurrentTicketsCount(0);\n                    $.Calvanex.showNewSuccess('");
            output.Write(NormativeTestStrings.TestDeactivated);
            // generateTickets keeps an InProgress flag on the row to ignore clicks while a request
            // is running. It asks for confirmation only when the row already has tickets. On
            // success, CurrentTicketsCount becomes TicketsAmount and CurrentVersionsCount goes up
            // by one. The success message is different when versions existed but the ticket count
            // was 0. The flag is cleared on success, on competitionIsStarted and on request
            // failure.
            output.Write("');\n\t\t\t\t});\n\t\t\t}\n            $.Calvanex.showConfirmDialog('modalDeleteTicketsConfirm', action);\n\t\t}\n\t\t\n\t\tfunction generateTickets () {\n\t\t\tvar self = this;\n\t\t\tif (typeof self.InProgress === 'undefined')\n\t\t\t\tself.InProgress = false;\n\n\t\t\tif (self.InProgress === true || (self.CurrentTicketsCount() > 0) && !confirm('");
            output.Write(NormativeTestStrings.GenerateTicketsConfirm);
            output.Write("'))\n\t\t\t\treturn;\n\t    \n\t\t\tself.InProgress = true;\n\t\t\t$.post('");
            output.Write(Url.Action("GenerateTickets"));
            // deleteTest posts the row Id to DeleteTemplate after confirmation. Unless the
            // competition has started, it then reloads the whole table through the view model
            // stored on #tests-table.
            output.Write("', { id: this.Id() }, function (data) {\n\t\t\t\tif (data && data.status === 'competitionIsStarted') {\n\t\t\t\t\t$.Calvanex.showNewError(data.message);\n                    self.InProgress = false;\n\t\t\t\t\treturn;\n\t\t\t\t}\n\n\t\t\t\tvar userMessage;\n\t\t\t\tif (self.CurrentVersionsCount() > 0 && self.CurrentTicketsCount() == 0) {\n\t\t\t\t\tuserMessage = $.i18n.t('TicketGenerationCompletedForDisabled');\n\t\t\t\t\tself.CurrentTicketsCount(self.TicketsAmount());\n\t\t\t\t} else {\n\t\t\t\t\tuserMessage = $.i18n.t('TicketGenerationCompleted');\n\t\t\t\t\tself.CurrentTicketsCount(self.TicketsAmount());\n\t\t\t\t}\n\n\t\t\t\tself.CurrentVersionsCount(self.CurrentVersionsCount() + 1);\n\t\t\t\tself.InProgress = false;\n\t\t\t\t$.Calvanex.showNewSuccess(userMessage);\n\t\t\t}).fail(function () {\n\t\t\t\tself.InProgress = false;\n\t\t\t});\n\t\t}\n\n        function deleteTest() {\n\t\t\tvar self = this;\n\t\t\taction = function () {\n                $.post('");
            output.Write(Url.Action("DeleteTemplate"));
            // When the percentage check fails, the beforeSubmit handler returns false, which
            // blocks the edit dialog's submit. On each attempt it removes and re-adds the change
            // handlers under the editDialog namespace, so edits re-run the check without the
            // handlers piling up.
            output.Write("', { id: self.Id() }, function (data) {\n                    if (data && data.status === 'competitionIsStarted')\n                        $.Calvanex.showNewError(data.message);\n                    else\n                        $('#tests-table').data('viewModel').reload();\n                });\n\t\t\t}\n            $.Calvanex.showConfirmDialog('modalDeleteTestConfirm', action);\n        }\n\n\t\t$(function() {\n\t\t\t$('#edit-dialog').on('beforeSubmit', function() {\n\t\t\t\tvar textBoxes = $(this).find('.percentage');\n\t\t\t\tvar isValid = isValidPecentageFields(textBoxes);\n\t\t\t\tvar message = !isValid ? '");
            output.Write(NormativeTestStrings.InvalidPercentage);
            output.Write("' : '';\n\t\t\t\t$('#percentage-validation').text(message);\n\t\t\t\ttextBoxes.off('.editDialog').on('change.editDialog', function() { $('#edit-dialog').triggerHandler('beforeSubmit'); });\n\t\t\t\treturn isValid;\n\t\t\t});\n\t\t});\t\n    </script>\n");
        }

        /// <summary>
        /// Builds the actions shown above the table. The import upload needs
        /// AllowGenerateNormativeTests. Export catalogue needs both that flag and
        /// AllowExportCatalogueButton. With neither flag set, the list stays empty.
        /// </summary>
        private List<TableAction> CreateTableActions()
        {
            var actions = new List<TableAction>();

            if (Model.AllowGenerateNormativeTests)
            {
                var uploadDialog = new DialogOptions
                {
                    Title = NormativeTestStrings.ImportTestTitle,
                    Width = "550px"
                };
                // upload-dialog is the div written in RenderMainContent, and
                // import-test-fake-frame is the hidden iframe written by the Import control that
                // the upload form targets.
                actions.Add(new FileUploadAction("upload-dialog", "import-test-fake-frame", NormativeTestStrings.Import, uploadDialog, null));
            }

            // The action name exportCatalogue is the same as the JavaScript function that
            // RenderMainContent writes under the AllowExportCatalogueButton check.
            if (Model.AllowGenerateNormativeTests && Model.AllowExportCatalogueButton)
                actions.Add(new CustomTableAction("exportCatalogue", null, NormativeTestStrings.ExportCatalog, null));

            return actions;
        }

        /// <summary>
        /// Builds the row actions in display order: edit, download and generate tickets; then
        /// share, unless ExcludeForOlimpoks is set; then delete tickets; then delete test. Each
        /// TemplateAction id names a script template with the same id, so a renamed id must be
        /// renamed in both places.
        /// </summary>
        private List<RowAction> CreateRowActions()
        {
            var actions = new List<RowAction>();

            if (Model.AllowGenerateNormativeTests)
            {
                var editDialog = new DialogOptions
                {
                    Title = NormativeTestStrings.EditDialogTitle1,
                    Width = "80%",
                    FixedHeight = 0.8
                };
                // The edit action loads its model from GetTemplate into the #edit-dialog markup.
                // The Adding options use the same URL when a new test is created.
                var editAction = new EditAction("edit-dialog", editDialog, new { title = NormativeTestStrings.EditDialogTitle2 });
                editAction.LoadModelUrl = Url.Action("GetTemplate");

                actions.Add(editAction);
                actions.Add(new TemplateAction("download-action"));
                actions.Add(new TemplateAction("generate-tickets-action"));
            }

            // share-action is the only row action that does not depend on the generate or remove
            // permission flags.
            if (!Model.ExcludeForOlimpoks)
                actions.Add(new TemplateAction("share-action"));

            if (Model.AllowGenerateNormativeTests)
                actions.Add(new TemplateAction("delete-tickets-action"));

            if (Model.AllowRemoveNormativeTests)
                actions.Add(new TemplateAction("delete-test-action"));

            return actions;
        }

        /// <summary>
        /// Configures the tests table. Rows come from GetTemplates and bodies render with the doT
        /// engine. The Name column uses test-name-template instead of the plain value. Adding is
        /// disabled without AllowGenerateNormativeTests.
        /// </summary>
        private void RenderTestsTable()
        {
            var tableActions = CreateTableActions();
            var rowActions = CreateRowActions();

            var options = new TableOptions
            {
                BodyTemplateEngine = TemplateEngines.DoT,
                SelectUrl = Url.Action("GetTemplates"),
                Adding = new AddingOptions
                {
                    Disabled = !Model.AllowGenerateNormativeTests,
                    Text = NormativeTestStrings.CreateTestBtn,
                    LoadModelUrl = Url.Action("GetTemplate")
                },
                Columns = new[]
                {
                    new ColumnOptions("Name", TestTemplateStrings.Name, null, true, null) { TemplateId = "test-name-template" },
                    new ColumnOptions("Selection", TestTemplateStrings.Selection, null, true, null),
                    new ColumnOptions("CurrentVersionsCount", TestTemplateStrings.CurrentVersions, null, true, null),
                    new ColumnOptions("CurrentTicketsCount", TestTemplateStrings.CurrentTickets, null, true, null),
                    new ColumnOptions("TicketsAmount", TestTemplateStrings.TicketsAmount, null, true, null),
                    new ColumnOptions("TicketSize", TestTemplateStrings.TicketSize, null, true, null),
                    new ColumnOptions("MaxErrors", TestTemplateStrings.MaxErrors, null, true, null)
                },
                Actions = rowActions.ToArray(),
                TableActions = tableActions.ToArray()
            };

            // The id tests-table is how deleteTest finds the table's view model to reload it after
            // a deletion.
            TableHelpers.Table(Html, options, new { id = "tests-table" });
        }

        /// <summary>
        /// Writes the content section in this order: the export form, the cell and row templates,
        /// and the dialogs first; then the header and the table; and last the script that hooks the
        /// edit dialog's afterApply event.
        /// </summary>
        private void RenderMainContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n\n    ");

            if (Model.AllowExportCatalogueButton)
            {
                output.Write("<script type=\"text/javascript\">\n            function exportCatalogue() { $('#export-catalogue-form').submit(); };\n        </script>\n        ");
                // The form is empty and exists only for exportCatalogue to submit, so the post to
                // ExportCatalogue carries no fields.
                using (Html.BeginForm("ExportCatalogue", "NormativeTest", FormMethod.Post, new { id = "export-catalogue-form", autocomplete = "off" }))
                {
                }
            }

            // percent-template names each topic row's inputs TopicsDistribution[i].Key and
            // TopicsDistribution[i].Value, so the edit form posts a list of id and percent pairs.
            // The inputs carry the percentage class that the beforeSubmit check selects.
            output.Write("<script id=\"percent-template\" type=\"text/html\">\n\t\t<input type=\"hidden\" data-bind=\"attr: { \n\t\t\tname: 'TopicsDistribution[' + $data._index() + '].Key',\n\t\t\tvalue: Id }\" />\n\t\t<input class=\"percentage\" type=\"text\" data-bind=\"attr: { \n\t\t\tname: 'TopicsDistribution[' + $data._index() + '].Value' },\n\t\t\tvalue: Percent\" />\n\t</script>\n\n\t<script id=\"topic-name\" type=\"text/html\">\n\t\t<span data-bind=\"text: Name\"></span>\n\t</script>\n    ");

            if (Model.AllowGenerateNormativeTests)
            {
                output.Write("<div id=\"edit-dialog\">\n\t\t    ");
                // The edit form markup comes from the Edit child action. Both dialogs are written
                // only when generation is allowed, which is also when the actions that open them
                // exist.
                Html.RenderAction("Edit");
                output.Write("</div>\n\n        <div id=\"upload-dialog\">\n\t\t    ");
                // A new ImportTestViewModel gives the Import control an empty form with no package
                // chosen.
                Html.RenderPartial("Import", new ImportTestViewModel());
                output.Write("</div>\n    ");
            }

            // test-name-template turns Code 'A1' and Name 'Fire' into '[A1] Fire', and an empty
            // code into just 'Fire'. Download links point to the ExportTest URL followed by '/'
            // and the row Id.
            output.Write("<script type=\"text/html\" id=\"test-name-template\">\n        {{ var code = it.$data.Code(), name = it.$data.Name(); }}\n        {{= code ? ('[' + code + '] ' + name) : name }}\n\t</script>\n\n    <script type=\"text/html\" id=\"download-action\">\n\t\t<a class=\"icon icon-download action -has-dot-binding\" title=\"");
            output.Write(NormativeTestStrings.DownloadActionTitle);
            output.Write("\" \n            data-dot-bind=\"attr: { href: '");
            output.Write(Url.Action("ExportTest"));
            output.Write("/' + $data.Id() }\"\n            data-dot-context=\"{{= it.$$contextId }}\">\n\t\t</a>\n\t</script>\n\t\n\t<script id=\"delete-tickets-action\" type=\"text/html\">\n\t\t<a href=\"#\" class=\"icon icon-trash action -has-dot-binding\" title=\"");
            output.Write(NormativeTestStrings.DeleteTicketsActionTitle);
            output.Write("\" \n            data-dot-bind=\"click: deleteTickets\"\n            data-dot-context=\"{{= it.$$contextId }}\">\n\t\t</a>\n\t</script>\n\t\n\t<script id=\"generate-tickets-action\" type=\"text/html\">\n\t\t<a href=\"#\" class=\"icon icon-generate-3 action -has-dot-binding\" title=\"");
            output.Write(NormativeTestStrings.GenerateTicketsActionTitle);
            output.Write("\" \n            data-dot-bind=\"click: generateTickets\"\n            data-dot-context=\"{{= it.$$contextId }}\">\n\t\t</a>\n\t</script>\t\n    \n    <script id=\"delete-test-action\" type=\"text/html\">\n        <a href=\"#\" class=\"icon icon-delete-active action -has-dot-binding\" title=\"");
            output.Write(NormativeTestStrings.DeleteActionTitle);
            output.Write("\" \n            data-dot-bind=\"click:  deleteTest\"\n            data-dot-context=\"{{= it.$$contextId }}\">\n        </a>\n    </script>\n\n    ");

            Html.RenderPartial("SwitchShareUserMaterialBranchActionTemplate", new ShareUserBranchViewModel("NormativeTest"));

            output.Write("<h1>");
            output.Write(NormativeTestStrings.GenerationTestsHeader);
            output.Write("</h1>\t\n\t<div class=\"block\">\t\n        ");

            RenderTestsTable();

            // After the edit dialog applies its model, the profession field gets an autocomplete
            // combobox fed from LookupProfession. The selection list is then rebuilt from
            // LookupSelection.
            output.Write("</div>\t\n\t\n\t<script type=\"text/javascript\">\n\t    $(function() {\n\t        $('#edit-dialog').bind('afterApply', function() {\n\t            $('#profession-name').combobox({\n\t                source: function(request, response) {\n\t                    $.post('");
            output.Write(Url.Action("LookupProfession"));
            output.Write("', { filter: request.term }, response);\n\t                }\n\t            });\n\n\t            $.post('");
            output.Write(Url.Action("LookupSelection"));
            // createSelectionCombobox removes all existing options, adds the placeholder option,
            // and then adds one option for each Value and Text pair in the response.
            output.Write("', function(response) {\n\t                createSelectionCombobox(response);\n\t            });\n\t        });\n\t    });\n\n\t    function createSelectionCombobox(response) {\n            $('#selection-from-list').children('option').remove();\n\t        $('#selection-from-list').append($('<option></option>').html('");
            output.Write(NormativeTestStrings.ChooseSelection);
            output.Write("'));\n\t        response.forEach(function (el) {\n\t            $('#selection-from-list').append($('<option></option>').val(el.Value).html(el.Text));\n\t        });\n\n\t        $('#selection-from-list').combobox().on('change', function () {\n\t            var selectionId = $(this).find('option:selected').val();\n\t            $.post('");
            output.Write(Url.Action("GetTopicsDistribution"));
            // Choosing a selection fetches its topics and splits 100 percent across them. Each
            // topic gets floor(100 / n), and the last topic gets what remains; for example, 3
            // topics give 33, 33 and 34. An empty topic list clears the rows. When isNewTemplate
            // reports true, the combobox value and text are set from the item model's SelectionId
            // and Selection.
            output.Write("', { selectionId: selectionId }, function(data) {\n\t                var topicsDistribution = data.topicsDistribution;\n\t                if (topicsDistribution.length == 0) {\n\t                    $('#topics-distribution').data('viewModel').setRows({ rows: [] });\n\t                } else {\n\t                    var rows = $('#topics-distribution').data('viewModel').rows(),\n\t                        defaultPercent = Math.floor(100 / topicsDistribution.length),\n\t                        lastPercent = 100 - (defaultPercent * (topicsDistribution.length - 1)),\n\t                        lastId = topicsDistribution[topicsDistribution.length - 1].Id;\n\n\t                    $('#topics-distribution').data('viewModel').setRows({\n\t                        rowsCount: topicsDistribution.length,\n\t                        rows: $.map(topicsDistribution, function(td) {\n\t                            return { Id: td.Id, Name: td.Name, Percent: td.Id == lastId ? lastPercent : defaultPercent };\n\t                        })\n\t                    });\n\t                }\n\t            });\n\t        });\n\t        if (this.isNewTemplate()) {\n\t            var dropdownVal = $('#edit-dialog').data('itemModel').SelectionId();\n\t            var dropdownText = $('#edit-dialog').data('itemModel').Selection();\n\t            $('#selection-from-list').data('ui-combobox').element.val(dropdownVal);\n\t            $('#selection-from-list').data('ui-combobox').textBox.val(dropdownText);\n\t        }\n\t    };\n\n        function isNewTemplate() {\n            return !!$('#edit-dialog').data('itemModel').Selection;\n        }\n\t</script>\n");
        }
    }
}
