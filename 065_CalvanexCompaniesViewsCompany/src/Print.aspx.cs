/*
 * Renders a printable company list inside the popup master page. FrameworkInitialize picks the
 * master page and culture, then registers four content templates: head, body and script render
 * through delegates, and the CSS is a fixed literal. The body writes only the table header and a
 * print button. The rows are built in the browser by a script that reads the serialized
 * Model.Companies. An @media print rule hides the button in the printed output.
 */
using System.Web.UI;

using Calvanex.Core.Mvc;
using Calvanex.Companies.ViewModels;

namespace Calvanex.Companies.Views.Company
{
    using CompanyResources = global::Calvanex.I18N.Calvanex.Company;
    using DomainResources = global::Calvanex.I18N.Domain;

    public class PrintPage : CalvanexViewPage<CompanyPrintViewModel>
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            // The master page is assigned during FrameworkInitialize because ASP.NET does not
            // accept a MasterPageFile change after PreInit.
            MasterPageFile = "/Views/Shared/Popup.master";
            InitializeCulture();

            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(container =>
                container.SetRenderMethodDelegate(RenderHead)));

            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(container =>
                container.Controls.Add(new LiteralControl(@"
    <style type=""text/css"">
        * {
            font-family: Arial;
            font-weight: normal;
        }

        body {
            padding: 20px 10px;
        }

        table {
            width: 100%;
            border-collapse: collapse;
            border: solid 1px black;
            border-bottom: 0;
            border-right: 0;
            margin: 10px 0;
        }

            table tr {
                border-bottom: solid 1px black;
            }

                table tr th,
                table tr td {
                    border-right: solid 1px black;
                    padding: 3px;
                }

        .separated-line {
            margin: 20px 0;
        }

        @media print {
            button {
                display: none;
            }
        }
    </style>
"))));

            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(container =>
                container.SetRenderMethodDelegate(RenderBody)));

            AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(container =>
                container.SetRenderMethodDelegate(RenderJs)));

            Request.ValidateInput();
        }

        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            // The head template writes only a newline and sets the page title from the localized
            // "Companies" resource.
            Page.Title = CompanyResources.Companies;
        }

        private void RenderBody(HtmlTextWriter writer, Control container)
        {
            // The table has a header row but no body rows; the script from RenderJs appends one
            // row per company under this header.
            writer.Write(@"
    <table id=""print-table"">
        <thead>
            <tr>
                <th>№</th>
                <th>");
            writer.Write(DomainResources.Company.Name);
            writer.Write(@"</th>
                <th>");
            writer.Write(DomainResources.Company.INN);
            writer.Write(@"</th>
                <th>");
            writer.Write(CompanyResources.Profiles);
            writer.Write(@"</th>
                <th>");
            writer.Write(DomainResources.Company.Address);
            writer.Write(@"</th>
            </tr>
        </thead>

    </table>

    <div class=""separated-line"">
        <button onclick=""window.print()"">");
            writer.Write(DomainResources.Employee.Print);
            writer.Write(@"</button>
    </div>

");
        }

        private void RenderJs(HtmlTextWriter writer, Control container)
        {
            writer.Write(@"
    <script type=""text/javascript"">
        $(function () {
            var model = ");
            // Model.Companies is written raw as a JavaScript expression, so it must evaluate to an
            // object with a rows array whose items carry ProfilesList, Name, INN and Address.
            writer.Write(Model.Companies);
            writer.Write(@";
            var printTable = $('#print-table');

            model.rows.forEach(function (elem, index) {
                var profiles = elem.ProfilesList.replace(/#/g, ', ');

                printTable.append($('<tr />')
                    .append($('<td />')
                        .append(index + 1))
                    .append($('<td />')
                        .text(elem.Name))
                    .append($('<td />')
                        .text(elem.INN))
                    .append($('<td />')
                        .text(profiles))
                    .append($('<td />')
                        .text(elem.Address)));
            });
        });
    </script>
");
        }
    }
}
