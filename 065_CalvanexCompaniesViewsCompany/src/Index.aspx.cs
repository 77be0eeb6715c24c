using System;
using System.Globalization;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Companies.ViewModels;
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using Calvanex.UI.Helpers;

namespace Calvanex.Companies.Views.Company
{
    using CompanyResources = global::Calvanex.I18N.Calvanex.Company;
    using DomainResources = global::Calvanex.I18N.Domain;

    public class IndexPage : CalvanexViewPage<CompanyIndexViewModel>
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            MasterPageFile = "/Views/Shared/Register.master";
            InitializeCulture();

            AddContentTemplate("Calvanex_Register_Css", new CompiledTemplateBuilder(container =>
                container.Controls.Add(new LiteralControl(@"
    <style>
        .hide-elements {
            display: none;
        }
    </style>
"))));

            AddContentTemplate("Calvanex_Register_Content", new CompiledTemplateBuilder(container =>
                container.SetRenderMethodDelegate(RenderContent)));

            Request.ValidateInput();
        }

        private static void WriteConfirmModal(HtmlTextWriter writer, string modalId, string message)
        {
            writer.Write("<calvanex-modal-confirm\r\n        id=\"" + modalId + "Wrapper\"\r\n        modal-id=\"" + modalId + "\"\r\n        message=\"");
            writer.Write(message);
            writer.Write("\"\r\n        optional-message=\"");
            writer.Write(PlatformShared.ConfirmAction);
            writer.Write("\"\r\n        locale=\"");
            writer.Write(CultureInfo.CurrentUICulture.Name);
            writer.Write("\"\r\n        cancel-button-title=\"");
            writer.Write(PlatformShared.Back);
            writer.Write("\"\r\n        confirm-button-title=\"");
            writer.Write(PlatformShared.Delete);
            writer.Write("\">\n    </calvanex-modal-confirm>\n    ");
        }

        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            Platform.RenderExtensions("/olimpoks-webcomponents");

            WriteConfirmModal(writer, "modalMassDeleteConfirm", CompanyResources.ConfirmMassDelete);
            WriteConfirmModal(writer, "modalDeleteConfirm", CompanyResources.ConfirmDelete);

            writer.Write(@"
    <div class=""print-block"" style=""height: 19px;"">
        <a id=""print-button"" data-bind=""attr: { href: '");
            writer.Write(Url.Action("Print", "Company"));
            writer.Write(@"?sortColumn=' + SortColumn() + '&sortAsc=' + SortAsc() + '&filter=' + encodeURIComponent(Filter()) + '&profileId=' + ProfileId()}"" target=""_blank"" class=""right"">
            <span class=""print-link"">");
            writer.Write(PlatformShared.PrintLink);
            writer.Write(@"</span>
            <div class=""icon icon-print""></div>
        </a>
    </div>

    <div id=""edit-dialog"" class=""hide-elements"">
        ");
            Html.RenderPartial("Edit", new CompanyEditViewModel());
            writer.Write(@"</div>

    <script type=""text/html"" id=""profiles-list-template"">
        <span data-bind=""text: function() { return $data.ProfilesList().replace(/#/g, ', '); }()""></span>
    </script>

    ");

            using (Html.BeginForm("Index", "Company", FormMethod.Get, new { autocomplete = "off" }))
            {
                writer.Write("<h1>");
                writer.Write(CompanyResources.Companies);
                writer.Write(@"</h1>
    <div class=""block"">
        <div id=""filter-block"">
        <table class=""form-table"">
           <tr class=""first"">
                <th>");
                writer.Write(CompanyResources.Profile);
                writer.Write(@"</th>
                <td>
                    ");
                writer.Write(Html.DropDownListFor(m => m.ProfileId, Model.Profiles, CompanyResources.AllProfiles, new { data_bind = "value: searchData.ProfileId", id = "profile-filter" }));
                writer.Write(@"
                </td>
            </tr>
            <tr>
                <th>");
                writer.Write(DomainResources.Company.Name);
                writer.Write(@"</th>
                <td>
                    <input type=""text"" data-bind=""value: searchData.Filter"" />
                </td>
            </tr>
            <tr class=""last"">
                <td colspan=""2"">
                    <button type=""button"" data-bind=""click: applyFilter"">");
                writer.Write(CompanyResources.Search);
                writer.Write(@"</button>
                    <button type=""button"" data-bind=""click: clearFilter"">");
                writer.Write(CompanyResources.Clear);
                writer.Write(@"</button>
                </td>
            </tr>
        </table>
    </div>
        ");

                Html.Table(new TableOptions
                {
                    SelectUrl = Url.Action("GetCompanies"),
                    DefaultSortColumn = "Name",
                    Adding = new AddingOptions
                    {
                        Text = CompanyResources.Add,
                        New = new { Id = 0, Name = string.Empty, INN = string.Empty, ProfilesList = string.Empty, Address = string.Empty, NorthPlate = string.Empty, Description = string.Empty, RosMinTrudApiKey = string.Empty },
                        Disabled = Model.DisallowToAdd
                    },
                    PagingAllowAll = true,
                    Columns = new[]
                    {
                        new ColumnOptions("Name", DomainResources.Company.Name, sortable: true),
                        new ColumnOptions("INN", DomainResources.Company.INN, sortable: true),
                        new ColumnOptions("ProfilesList", CompanyResources.Profiles, sortable: false) { TemplateId = "profiles-list-template" },
                        new ColumnOptions("Address", DomainResources.Company.Address, sortable: true)
                    },
                    Checkboxes = true,
                    Actions = new RowAction[]
                    {
                        new EditAction("edit-dialog", new DialogOptions
                        {
                            Title = CompanyResources.Edit,
                            Width = "600px",
                            Height = "flexible",
                            AddingTitle = CompanyResources.Create
                        }),
                        new DeleteAction(Url.Action("Delete"), CompanyResources.ConfirmDelete, "function getData(row){return {id: row.Id(), companyName: row.Name()}}")
                        {
                            ConfirmModalId = "modalDeleteConfirm",
                            Notification = $"{{notufyId:\"success-remove-notify\", message: \"{CompanyResources.CompanySuccessfullyDeleted}\", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}"
                        }
                    },
                    TableActions = new TableAction[]
                    {
                        new MassDeleteAction(Url.Action("MassDelete"), CompanyResources.ConfirmMassDelete, PlatformShared.Delete)
                        {
                            MessageIfNothingSelected = CompanyResources.NoCompanySelected,
                            Notification = $"{{notufyId:\"success-remove-notify\", message: \"{CompanyResources.CompaniesSuccessfullyDeleted}\", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}",
                            ConfirmModalId = "modalMassDeleteConfirm"
                        }
                    }
                }, new { Id = "company-table" });

                writer.Write(@"<calvanex-notify id=""success-remove-notify"" top=""20px"" margin=""0 100px""></calvanex-notify>
    </div>
    ");
            }

            writer.Write(@"<script type=""text/javascript"">
        $('#edit-dialog').css(""overflow"", ""hidden"").on('afterApply', function () {
            $.Calvanex.Tooltip.Init($("".profile-tooltip""), ""tooltip"");
            $(""#profiles"").multiselect({
                createOnEnter: false,
                separator: ""#"",
                url: '");
            writer.Write(Url.Action("LookupProfile"));
            writer.Write(@"'
            });
        });

        $(function () {

            $('#filter-block').collapsibleBlock({ headerText: """);
            writer.Write(CompanyResources.FilterParams);
            writer.Write(@""", initialyExpanded: true });
            $('#filter-block button').olimpbutton();
            $('#profile-filter').combobox();

            var tableModel = $('#company-table').data('viewModel');

            var filterViewModel = {
                searchData: {
                    Filter: ko.observable(''),
                    ProfileId: ko.observable(),
                    SortAsc: ko.computed(function () {
                        return tableModel.sorting().asc;
                    }),
                    SortColumn: ko.computed(function () {
                        return tableModel.sorting().name;
                    }),
                    __callback: function () {
                        $.Calvanex.closeWarnings();
                        if (!tableModel.rowsCount()) {
                            $.Calvanex.showWarning('");
            writer.Write(PlatformShared.NoResultsFound);
            writer.Write(@"');
                        }
                    }
                },

                applyFilter: function () {
                    tableModel.requestData(ko.mapping.toJS(this.searchData));
                },

                clearFilter: function () {
                    $('#profile-filter').combobox(""select"");
                    this.searchData.Filter("""");
                    tableModel.requestData({ __callback: this.searchData.__callback });
                }
            };

            ko.applyBindings(filterViewModel, $('#filter-block')[0]);
            ko.applyBindings(filterViewModel.searchData, $('.print-block')[0]);
        });
    </script>
");
        }
    }
}
