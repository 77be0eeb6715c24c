<%@ Page Title="" Language="C#" Inherits="Calvanex.Profile.Views.Tag.IndexPage" MasterPageFile="/Views/Shared/Profile.master" Codebehind="Index.aspx.cs" %> 
<%@ Import Namespace="Calvanex.Domain" %>
<%@ Import Namespace="Calvanex.I18N" %>
<%@ Import Namespace="Calvanex.I18N.Calvanex.Profile" %>
<%@ Import Namespace="System.Linq.Expressions" %>
<%@ Import Namespace="Calvanex.I18N.PlatformShared" %>
<%@ Import Namespace="Calvanex.Profile.ViewModels" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>
<asp:Content ID="Main" ContentPlaceHolderID="Calvanex_Profile_Content" runat="server">
	
    <div id="edit-dialog" style="display: none">
     <% Html.RenderPartial("Edit", new TagEditViewModel()); %></div>
    
     <% using(Html.BeginForm("Index", "Tag", FormMethod.Get, new{id = "profile-filter", autocomplete = "off"})) { %><h1><%= Calvanex.I18N.Calvanex.Tag.Tags %></h1>
    <div class="block">
    <div id="filter-block">
        <table class="form-table">
           <tr class="first">
                    <th><%= Html.LabelFor(m => m.ProfileName, Calvanex.I18N.Calvanex.Tag.Profile) %></th>
                    <td>
                        <%= Html.DropDownListFor(m => m.ProfileName, Model.Profiles, Calvanex.I18N.Calvanex.Tag.AllProfiles, new { data_bind = "value: searchData.ProfileName", id = "profile-select"}) %>
                    </td>
            </tr>
            <tr>
                <th><%= Calvanex.I18N.Domain.Tag.Name %></th>
                <td>
                    <%= Html.TextBoxFor(m => m.Filter, new { data_bind = "value: searchData.Filter, valueUpdate: 'input'" })%>
                </td>
            </tr>
            <tr class="last">
                <td colspan="2">
                    <button type="button" data-bind="click: applyFilter"><%= Calvanex.I18N.Calvanex.Tag.Search %></button>
                    <button type="button" data-bind="click: clearFilter"><%= Calvanex.I18N.Calvanex.Tag.Clear %></button>
                </td>
            </tr>
        </table>
    </div>
    
    <script type="text/html" id="profiles-list-template">
        <span data-bind="text: function () {return $data.ProfilesList().replace(/#/g, ', ');}()"></span>
    </script>
        <% Html.Table(new TableOptions{
            SelectUrl = Url.Action("GetTags", new {ProfileName = Model.ProfileName}),
            Adding = new AddingOptions{Text = Calvanex.I18N.Calvanex.Tag.Add, New = new {Id = 0, Name = string.Empty, Profiles = string.Empty}},
            DefaultSortColumn = "Name",
            PagingAllowAll = true,
            Columns = new[]{new ColumnOptions("Name", Calvanex.I18N.Domain.Tag.Name), new ColumnOptions("ProfilesList", Calvanex.I18N.Calvanex.Tag.Profiles, null, false) { TemplateId="profiles-list-template" } },
            Actions = new RowAction[]{
                new EditAction("edit-dialog", new DialogOptions{ Title = Calvanex.I18N.Calvanex.Tag.Edit, Width = "590px", Height = "flexible", AddingTitle = Calvanex.I18N.Calvanex.Tag.Create } ),
                new DeleteAction(Url.Action("Delete"), Calvanex.I18N.Calvanex.Tag.ConfirmDelete,"function getData(row){return {id: row.Id(), name: row.Name()}}")
            }}, new{id="tags-table"});
      %></div>
    <% } %><script type="text/javascript">
        function showDialogInfo(msg) {
            $.Calvanex.showError(msg);
        }

        $(function() {

            $("#filter-block button").olimpbutton();
            $('#profile-select').combobox();
            $("#filter-block").collapsibleBlock({ headerText: "<%= Calvanex.I18N.Calvanex.Tag.FilterParams %>", initialyExpanded: true });

            var tableModel = $('#tags-table').data('viewModel');

            var filterViewModel = {
                searchData: {
                    Filter: ko.observable(""),
                    ProfileName: ko.observable(),
                    __callback: function () {
                        $.Calvanex.closeWarnings();
                        if (!tableModel.rowsCount()) {
                            $.Calvanex.showWarning('<%= Calvanex.I18N.PlatformShared.NoResultsFound %>');
                        }
                    }
                },
                applyFilter: function () {
                    tableModel.requestData(ko.mapping.toJS(this.searchData));
                },
                clearFilter: function () {
                    $("#profile-select").combobox("select");
                    this.searchData.Filter("");
                    tableModel.requestData(ko.mapping.toJS(this.searchData));
                },
            }

            ko.applyBindings(filterViewModel, $('#filter-block')[0]);
        });
    </script>

    <script type="text/javascript">
        $('#edit-dialog').css("overflow", "hidden").on('afterApply', function () {
            $.Calvanex.Tooltip.Init($(".profile-tooltip"), "tooltip");
            $("#profiles").multiselect({
                createOnEnter: false,
                separator: "#",
                url: '<%= Url.Action("LookupProfile") %>'
            });
        });
    </script>
</asp:Content>
