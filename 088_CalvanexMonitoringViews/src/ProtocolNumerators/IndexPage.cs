/*
 * Builds the protocol numerators list page inside the Monitoring master: a style that hides the
 * edit dialog, the dialog itself holding the Edit partial with an empty model, and a data table
 * loaded from GetProtocolNumerators. The table's add button loads a model from
 * GetProtocolNumerator into that dialog, the edit action opens it for a row, and the delete action
 * posts the row's Id to Delete. After the dialog submits, a script reloads the table so that saved
 * changes show. FrameworkInitialize assembles the content templates, which fill the master's two
 * named placeholders.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc.Html;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Monitoring.ViewModels;
using Calvanex.UI.Helpers;
using MonitoringStrings = Calvanex.I18N.Calvanex.Monitoring;
using ProtocolNumeratorStrings = Calvanex.I18N.Domain.ProtocolNumerators;

namespace Calvanex.Monitoring.Views.ProtocolNumerators
{
    public class IndexPage : CalvanexViewPage<ProtocolNumeratorsIndexViewModel>, IRequiresSessionState
    {
        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/ProtocolNumerators/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
            // ValidateInput makes later reads of form, query string and cookie values throw if
            // they hold markup that request validation judges dangerous.
            Request.ValidateInput();
        }

        private void BuildControlTree()
        {
            MasterPageFile = "/Views/Shared/Monitoring.master";
            InitializeCulture();
            // The first argument names the master-page placeholder the template fills: here the
            // CSS slot, and below the main content slot.
            AddContentTemplate("Calvanex_Monitoring_Css", new CompiledTemplateBuilder(new BuildTemplateMethod(BuildCssContent)));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Monitoring_Content", new CompiledTemplateBuilder(new BuildTemplateMethod(BuildMainContent)));
        }

        /// <summary>
        /// The hide-elements class keeps the edit dialog's markup out of view when the page loads.
        /// </summary>
        private void BuildCssContent(Control container)
        {
            ((IParserAccessor)container).AddParsedSubObject(new LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n"));
        }

        private void BuildMainContent(Control container)
        {
            // Only a render delegate is attached here, so Html and Url are used when the container
            // renders rather than while the tree is built.
            container.SetRenderMethodDelegate(new RenderMethod(RenderMainContent));
        }

        private void RenderMainContent(HtmlTextWriter output, Control parameterContainer)
        {
            output.Write("\n    <h1>");
            output.Write(MonitoringStrings.ProtocolNumerators);
            output.Write("</h1>\n    <div id=\"edit-dialog\" class=\"without-padding hide-elements\">\n        <div class=\"tabs-navigator\">\n            <div class=\"tab-container\">\n                <div id=\"main-tab\" class=\"tab main-tab\">\n                    ");
            // An empty model renders a blank form into main-tab, inside the edit-dialog element
            // that EditAction names below.
            Html.RenderPartial("Edit", new ProtocolNumeratorEditViewModel());
            output.Write("</div>\n            </div>\n        </div>\n    </div>\n    ");

            var buttons = new DialogButtons();
            // Each column names a property of the rows from SelectUrl plus a localized header;
            // IsDefaultString is displayed in place of the boolean IsDefault.
            var columns = new List<ColumnOptions>
            {
                new ColumnOptions("NumeratorName", ProtocolNumeratorStrings.NumeratorName, null, true, null),
                new ColumnOptions("NumeratorTemplate", ProtocolNumeratorStrings.NumeratorTemplate, null, true, null),
                new ColumnOptions("InitialIteratorValue", ProtocolNumeratorStrings.InitialIteratorValue, null, true, null),
                new ColumnOptions("IsDefaultString", ProtocolNumeratorStrings.IsDefault, null, true, null)
            };

            // Adding and editing share edit-dialog, which takes AddingTitle for new rows and Title
            // for existing ones. The delete getData function sends {id: row.Id()}, calling Id as a
            // function on the row.
            var table = new TableOptions
            {
                SelectUrl = Url.Action("GetProtocolNumerators"),
                Adding = new AddingOptions
                {
                    Text = ProtocolNumeratorStrings.Add,
                    LoadModelUrl = Url.Action("GetProtocolNumerator")
                },
                DefaultSortColumn = "NumeratorName",
                PagingAllowAll = true,
                RowsHighlighting = true,
                Columns = columns.ToArray(),
                Actions = new RowAction[]
                {
                    new EditAction("edit-dialog", new DialogOptions
                    {
                        Title = ProtocolNumeratorStrings.Edit,
                        Width = "625",
                        AddingTitle = ProtocolNumeratorStrings.Create,
                        Buttons = buttons
                    }, null),
                    new DeleteAction(Url.Action("Delete"), ProtocolNumeratorStrings.ConfirmDelete, "function getData(row){return {id: row.Id()}}", null, null)
                }
            };

            // The id protocol-numerators-table must match the selector in the script below, which
            // reads the table's viewModel from the element's data.
            TableHelpers.Table(Html, table, new { id = "protocol-numerators-table" });
            // beforeSubmit returns true, so submission always goes ahead; afterSubmit reloads the
            // table so it shows the saved row.
            output.Write("<script>\n        $('#edit-dialog').on('beforeSubmit', function () {\n            return true;\n        });\n\n        $('#edit-dialog').on('afterSubmit', function () {\n            var searchTable = $('#protocol-numerators-table').data('viewModel');\n            searchTable.reload();\n            return true;\n        });\n    </script>\n");
        }
    }
}
