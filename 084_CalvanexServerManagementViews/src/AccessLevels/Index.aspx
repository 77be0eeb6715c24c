<%@ Page Language="C#" MasterPageFile="/Views/Shared/ServerManagement.master" CodeBehind="Index.aspx.cs" Inherits="Calvanex.ServerManagement.Views.AccessLevels.IndexPage" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Globalization" %>
<%@ Import Namespace="System.Web" %>
<%@ Import Namespace="Calvanex.Core.Mvc" %>
<%@ Import Namespace="Calvanex.ServerManagement.ViewModels" %>
<%@ Import Namespace="Calvanex.UI.LearningCenter.Helpers" %>

<asp:Content ContentPlaceHolderID="Calvanex_ServerManagement_Css" runat="server">
    <style>
        .hide-elements {
            display: none;
        }
    </style>
</asp:Content>

<asp:Content ContentPlaceHolderID="Calvanex_ServerManagement_Content" runat="server">

    <div class="hide-elements">
         <% Html.VirtualScrolling(new ScrollingOptions
            {
                Id = "scrolling-groups-access-level-filter",
                ScrollingContainerId = "scrolling-groups-access-level-filter-modal",
                Search = true,
                Buttons = true,
                Height = 500,
                Locale = CultureInfo.CurrentUICulture.Name
            }); %></div>

    <h1><%= Calvanex.I18N.Calvanex.AuthSettings.ManageAccessLevels %></h1>
    <div class="block">
        <div id="filter-access-level-block">
            <table id="filter-access-level-table" class="form-table">
                <tr class="first">
                    <th><%= Calvanex.I18N.Domain.AccessLevel.Name %></th>
                    <td>
                        <input id="accessLevelName" type="text" data-bind="text: searchData.AccessLevelName" />
                    </td>
                </tr>
                <tr>
                    <th><%= Calvanex.I18N.Calvanex.Group.GroupFilter %></th>
                    <td>
                        <% Html.VirtualScrolling(new ScrollingOptions
                           {
                               Id = "scrolling-groups-access-level-filter-view",
                               ScrollingContainerId = "scrolling-groups-access-level-filter-view-container",
                               ButtonLinkId = "scrolling-groups-access-level-filter-btn",
                               ButtonLinkTitle = Calvanex.I18N.Calvanex.SystemUser.GroupsBtn,
                               Width = 800,
                               ViewOnly = true,
                               Locale = CultureInfo.CurrentUICulture.Name
                           }); %></td>
                </tr>
                <tr>
                    <th><%= Calvanex.I18N.Calvanex.Monitoring.Profile %></th>
                    <td>
                        <%= Html.DropDownList("ProfileId", Model.Profiles, Calvanex.I18N.Calvanex.Monitoring.ChooseProfile, new { name = "ProfileId", data_bind = "value: searchData.ProfileId", id = "profile-list" }) %>
                    </td>
                </tr>
                <tr>
                    <th><%= Calvanex.I18N.Calvanex.Monitoring.Company %></th>
                    <td>
                        <input id="company-name" name="CompanyName" type="text" data-bind="value: searchData.CompanyName" />
                    </td>
                </tr>
                <tr>
                    <th style="white-space: normal; width: 200px;"><%= Calvanex.I18N.Domain.AccessLevel.GroupCreationRestrictedStatus %></th>
                    <td>
                        <%= Html.DropDownListFor(m => m.GroupCreationRestrictedStatus, new Dictionary<string, object>
                            {
                                { "id", "group-creation-restricted-status" },
                                { "data-bind", "value: searchData.GroupCreationRestrictedStatus" }
                            }) %>
                    </td>
                </tr>

                <tr>
                    <th style="white-space: normal; width: 200px;"><%= Calvanex.I18N.Domain.AccessLevel.RootGroupDeletionRestrictedStatus %></th>
                    <td>
                        <%= Html.DropDownListFor(m => m.RootGroupDeletionRestrictedStatus, new Dictionary<string, object>
                            {
                                { "id", "root-group-deletion-restricted-status" },
                                { "data-bind", "value: searchData.RootGroupDeletionRestrictedStatus" }
                            }) %>
                    </td>
                </tr>


                <tr>
                    <th style="white-space: normal; width: 200px;"><%= Calvanex.I18N.Domain.AccessLevel.AppointmentCreationRestrictedStatus %></th>
                    <td>
                        <%= Html.DropDownListFor(m => m.AppointmentCreationRestrictedStatus, new Dictionary<string, object>
                            {
                                { "id", "appointment-creation-restricted-status" },
                                { "data-bind", "value: searchData.AppointmentCreationRestrictedStatus" }
                            }) %>
                    </td>
                </tr>
                <tr>
                    <th style="white-space: normal; width: 200px;"><%= Calvanex.I18N.Domain.AccessLevel.CompanyCreationRestrictedStatus %></th>
                    <td>
                        <%= Html.DropDownListFor(m => m.CompanyCreationRestrictedStatus, new Dictionary<string, object>
                            {
                                { "id", "company-creation-restricted-status" },
                                { "data-bind", "value: searchData.CompanyCreationRestrictedStatus" }
                            }) %>
                    </td>
                </tr>
                <tr class="last">
                    <td colspan="2">
                        <button type="button" data-bind="click: applyAccessLevelFilter"><%= Calvanex.I18N.Calvanex.Appointment.Search %></button>
                        <button type="button" data-bind="click: clearAccessLevelFilter"><%= Calvanex.I18N.Calvanex.Appointment.Clear %></button>
                    </td>
                </tr>
            </table>
        </div>
        <table class="form-table">
            <tbody id="section-for-access-level">
                <tr class="last">
                    <td class="table">                    
                        <% Html.RenderPartial("~/Calvanex.ServerManagement/Views/AccessLevels/List.ascx", new AccessLevelEditViewModel { Id = Model.AccessLevelId }); %></td>
                </tr>
            </tbody>
        </table>
    </div>

    <script type="text/ecmascript">
        $(function () {
            $('#filter-access-level-block').collapsibleBlock({ headerText: "<%= Calvanex.I18N.Calvanex.Appointment.FilterParams %>", initialyExpanded: true });
            $('#filter-access-level-block button').olimpbutton();

            $('#accessLevelName').combobox({
                source: function (request, response) {
                    $.post('<%= Url.Action("LookupAccessLevel", "AuthSettings") %>', { filter: request.term }, response);
                },
                autocompleteWithValue: true
            });

            <% if (Model.AccessLevelId > 0) { %>
            $('#accessLevelName').data('ui-combobox').setSelectedItem('<%= HttpUtility.JavaScriptStringEncode(Model.AccessLevelName) %>', <%= Model.AccessLevelId %>);
            <% } %>

            $('#company-name').combobox({
                source: function (request, response) {
                    $.post('<%= Url.Action("LookupCompany", "AuthSettings") %>', { filter: request.term }, response);
                }
            });

            $("#profile-list").combobox();

            $("#group-creation-restricted-status").combobox();

            $("#root-group-deletion-restricted-status").combobox();

            $("#appointment-creation-restricted-status").combobox();

            $("#company-creation-restricted-status").combobox();

            $('#scrolling-groups-access-level-filter-modal').olimpdialog({
                autoOpen: false,
                width: 610,
                title: '<%= Calvanex.I18N.Domain.Group.TitleTreeDialog %>',
                resizable: false,
                modal: true,
                minHeight: 310,
                buttons: {
                    '<%= Calvanex.I18N.Calvanex.Shared.ChooseBtn %>': function () {
                        $("#scrolling-groups-access-level-filter-view-container").show();

                        var groupFilter = $("#scrolling-groups-access-level-filter")[0];
                        var groupFilterView = $("#scrolling-groups-access-level-filter-view")[0];
                        groupFilterView.items = groupFilter.branches;

                        if (groupFilterView.items.length === 0)
                            $("#scrolling-groups-access-level-filter-view-container").hide();

                        $(this).olimpdialog('close');
                    },
                    '<%= Calvanex.I18N.Calvanex.Shared.CancelBtn %>': function () {
                        $(this).olimpdialog('close');
                    }
                },
                onOpen: function (event) {
                    var groupFilter = $("#scrolling-groups-access-level-filter")[0];

                    var spinerContainer = $('#scrolling-groups-access-level-filter-modal');
                    $.Calvanex.showAbsoluteSpinner(spinerContainer);

                    var dialog = event.uiDialog[0];
                    $.post('/Admin/GroupsTreeData/GetAllScrollGroups', {}, function (json) {
                        var treeView = $("#scrolling-groups-access-level-filter-view")[0];
                        var selected = treeView.selected;

                        if (selected && selected.length > 0) {
                            for (var i = 0; i < json.length; i++) {
                                for (var j = 0; j < selected.length; j++) {
                                    if (selected[j].id == json[i].id) {
                                        json[i].selected = true;
                                        break
                                    }
                                }
                            }
                        }

                        groupFilter.items = json;
                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);
                        $(dialog).position({ my: "center center", at: "center center", of: window });
                    });
                }
            });

            $('#scrolling-groups-access-level-filter-btn').click(function () {
                $('.hide-elements').removeClass('hide-elements');
                $('#scrolling-groups-access-level-filter-modal').olimpdialog('open');
            });

            var tableAccessLevelModel = $('#access-level-table').data('viewModel');

            var filterAccessLevelViewModel = {
                searchData: {
                    AccessLevelId: ko.observable(0),
                    AccessLevelName: ko.observable(''),
                    ProfileId: ko.observable(''),
                    CompanyName: ko.observable(''),
                    GroupCreationRestrictedStatus: ko.observable(),
                    RootGroupDeletionRestrictedStatus: ko.observable(),
                    AppointmentCreationRestrictedStatus: ko.observable(),
                    CompanyCreationRestrictedStatus: ko.observable(),
                    GroupIds: ko.observable(),
                    __callback: function () {
                        $.Calvanex.closeWarnings();
                        if (!tableAccessLevelModel.rowsCount()) {
                            $.Calvanex.showWarning('<%= Calvanex.I18N.Domain.AccessLevel.NotFoundAccessLevel %>');
                        }
                    }
                },

                applyAccessLevelFilter: function () {
                    var l = $('#accessLevelName').data('ui-combobox');

                    var groupFilter = $("#scrolling-groups-access-level-filter")[0];
                    var groupSelected = groupFilter.selected;

                    var groups = "";
                    for (var i = 0; i < groupSelected.length; i++) {
                        groups += groupSelected[i].id + "_";
                    }

                    if (groups.length > 0)
                        groups = groups.substring(0, groups.length - 1);

                    this.searchData.GroupIds(groups);

                    this.searchData.CompanyName($("#company-name").val());

                    this.searchData.AccessLevelName(l.textBox.val().trim());
                    this.requestData();
                    l.element.val("");
                    this.searchData.AccessLevelName("");
                },

                clearAccessLevelFilter: function () {
                    var l = $('#accessLevelName').data('ui-combobox');
                    l.textBox.val('');
                    l.element.val('');

                    var groupFilter = $('#scrolling-groups-access-level-filter')[0];
                    groupFilter.items = [];

                    var groupFilterView = $('#scrolling-groups-access-level-filter-view')[0];
                    groupFilterView.items = [];

                    $("#scrolling-groups-access-level-filter-view-container").hide();

                    this.searchData.GroupIds("");

                    $('#profile-list').combobox('select');
                    $('#company-name').val("");

                    $("#group-creation-restricted-status").combobox('select', 'All');
                    $('#root-group-deletion-restricted-status').combobox('select', 'All');
                    $('#appointment-creation-restricted-status').combobox('select', 'All');
                    $('#company-creation-restricted-status').combobox('select', 'All');

                    this.searchData.GroupCreationRestrictedStatus('All');
                    this.searchData.RootGroupDeletionRestrictedStatus('All');
                    this.searchData.AppointmentCreationRestrictedStatus('All');
                    this.searchData.CompanyCreationRestrictedStatus('All');
                    this.searchData.ProfileId('');
                    this.searchData.CompanyName('');

                    var url = new URL(window.location.href);
                    url.searchParams.delete('AccessLevelId');
                    history.replaceState({}, '', url);

                    this.requestData();
                },

                requestData: function () {
                    tableAccessLevelModel.requestData(ko.mapping.toJS(this.searchData));
                }
            };

            ko.applyBindings(filterAccessLevelViewModel, $('#filter-access-level-block')[0]);
         });
    </script>
</asp:Content>
