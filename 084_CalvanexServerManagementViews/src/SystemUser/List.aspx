<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/ServerManagement.master" AutoEventWireup="false" CodeBehind="List.aspx.cs" Inherits="Calvanex.ServerManagement.Views.SystemUser.ListPage" %>
<%@ Import Namespace="Calvanex.ServerManagement" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Calvanex_ServerManagement_Content" runat="server">
    <div id="filter-block">
    	<h1><%= I18N.SystemUser.UserFilter %> (<a href="#" class="link-button" data-bind="text: toggleLinkText, click: toggleCollapse"></a>)</h1>	
    	<div class="block">		
    		<table class="form-table" data-bind="visible: expanded">		
    			<tr>
    				<th><%= I18N.SystemUser.UserFilterNamePart%></th>
    				<td>
    					<input type="text" data-bind="value: filterData.Login" /> 
    				</td>
    			</tr>
                <tr>
                    <th><%= I18N.SystemUser.UserFilterSubdivsionPart%></th>
                    <td>
                        <%:Html.DropDownListFor(m => m.SubdivisionId, Model.AllSubdivisions, new { multiple = "true", id = "subdivison-filter-list" })%>
                    </td>
                </tr>
                <tr class="last">
    				<td colspan="2">
    					<button type="button" data-bind="click: submitFilterData"><%= I18N.SystemUser.UserFilterApply%></button>
    					<button type="button" data-bind="click: resetFilterData"><%= I18N.SystemUser.UserFilterRollback%></button>
    				</td>
    			</tr>
    		</table>		
    	</div>
    </div>	
    
    <script type="text/html" id="subdivisions-list-template">
        <span data-bind="text: function () { return $data.IsGlobal() || $data.SubdivisionsList() === '' ? '—' : $data.SubdivisionsList().replace(/<%:Model.SubdivisionsSeparator%>/g, ', '); }()"></span>
    </script>

    <div id="edit-dialog">
        <% Html.RenderAction("Edit"); %></div>
    
    <h1><%= I18N.ServerManagement.ListSystemUsers%></h1>

    <div class="block">
        <%: Html.Table(
        new TableOptions
        {
            SelectUrl = Url.Action("GetSystemUsers"),
            Adding = new AddingOptions
            {
                Text = Calvanex.ServerManagement.I18N.SystemUser.Add,
                DialogTitle = Calvanex.ServerManagement.I18N.SystemUser.DialogTitleCreateSystemUser,
                New = new 
                { 
                    SystemUserId = 0,
                    Login = string.Empty, 
                    SubdivisionsList = string.Empty,
                    Email = string.Empty,
                    Password = string.Empty,
                    IsGlobal = true,
                    Subdivision = string.Empty,
                    CreatedBy = string.Empty,
                    updatedBy = string.Empty,
                    status = string.Empty,
                    CreatedOn = DateTime.Now.ToString(),
                    statuses = true,
                    systems = new string[] {},
                    subdivisions = new int[] {},
                }
            },
            ManualLoad = true,
            Columns = new [] {
                new ColumnOptions("Login", I18N.SystemUser.Login),
                new ColumnOptions("SubdivisionsList", I18N.SystemUser.Subdivisions, null, false) { TemplateId = "subdivisions-list-template" }
            },
            Actions = new RowAction[] {
                new EditAction("edit-dialog",
                    new DialogOptions
                    {
                        Title = Calvanex.ServerManagement.I18N.SystemUser.Edit,
                        Width = "580px"
                    })
                    {
                        OnEditError = "function(dialog, itemModel, sourceModel) { EditErrorFunction(dialog, itemModel, sourceModel); }"
                    },
                new DeleteAction(Url.Action("Delete"), 
                    I18N.SystemUser.ConfirmDelete)
                {
                    OnDeleted = "function() { $.Calvanex.showSuccess('" + I18N.SystemUser.UserSuccessfullyDeleted + "') }",
                }
            },
            DefaultSortColumn = "Login"
        }, new { Id = "system-users-table" })%></div>

    <script type="text/javascript">

        function EditErrorFunction(dialog, itemModel, sourceModel) {
            if (itemModel.errorField != null && itemModel.errorField != undefined) {
                $("span[data-valmsg-for='" + itemModel.errorField + "']")
                        .removeClass('field-validation-valid')
                        .addClass('field-validation-error')
                        .text(itemModel.errorMessage);
            }else{
                $("span[data-valmsg-for='" + itemModel.errorField + "']")
                        .removeClass('field-validation-error')
                        .addClass('field-validation-valid');
            }        
        }

        $.validator.unobtrusive.adapters.addBool('atleastone');
        $.validator.addMethod('atleastone', function (value, element, params) {
            var name = $(element).attr('name');

            return $('input[name=' + name + ']:checked').length > 0;
        }, '');

        $(function () {
            var subdivisonFilterList = $('#subdivison-filter-list');
            subdivisonFilterList.multiselect({
                separator: '<%: Model.ListSeparator %>',
                createOnEnter: false,
                selectWithFilter: true
            });
            var subdivisonFilterMultiselect = subdivisonFilterList.data('multiselect');

            var block = $('#filter-block'),
                tableModel = $('#system-users-table').data('viewModel'),
                separator = '<%: Model.ListSeparator %>',
			    viewModel = {
			        filterData: {
			            Login: ko.observable(),
                        SubdivisionsList: ''
			        },
                    serializeFilterData: function () {
                        var subdivisionFilterData = this.filterData.SubdivisionsList;
                        if (subdivisonFilterList.length > 0)
                            subdivisionFilterData = subdivisonFilterList.val() ? subdivisonFilterList.val().join(separator) : '';

			            return [
                            this.filterData.Login(),
                            this.filterData.SubdivisionsList = subdivisionFilterData
                        ].join(',');
			        },
			        deserializeFilterData: function (hash) {
                        var subdivisionsCookie = $.Calvanex.getCookie('subdivisionsList');

                        if (!hash) {
                            if (subdivisionsCookie !== "") {
                                this.filterData.SubdivisionsList = subdivisionsCookie;
                                this.updateSubdivisionsfilters();
                            }

                            return;
                        };

			            var parts = hash.substring(1).split(',');
                        this.filterData.Login(parts[0]);
                        this.filterData.SubdivisionsList = decodeURIComponent(parts[1]);

                        if (subdivisionsCookie !== "") {
                            this.filterData.SubdivisionsList = subdivisionsCookie;
                        }

                        this.updateSubdivisionsfilters();
                    },
                    updateSubdivisionsfilters: function () {
                        var subdividionsList = this.filterData.SubdivisionsList.split(separator);

                        var allSubdivisions = '<%: String.Join("^", Model.AllSubdivisions.Select(e => e.Value)) %>'.split(separator);

                        if (allSubdivisions && allSubdivisions.length > 0) {
                            var newSubdividionsList = [];

                            for (var i = 0; i < subdividionsList.length; i++) {
                                if ((allSubdivisions.indexOf(subdividionsList[i]) > -1)) {
                                    newSubdividionsList.push(subdividionsList[i]);
                                }
                            }

                            if (newSubdividionsList.length > 0) {
                                subdividionsList = newSubdividionsList;
                            }
                        }

                        if (subdivisonFilterList.length > 0) {
                            subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);
                        }
                    },
                    submitFilterData: function () {
                        var filterData = this.serializeFilterData();
                        $.Calvanex.setCookie('subdivisionsList', this.filterData.SubdivisionsList, 365);
			            tableModel.requestData(ko.toJS(this.filterData));

                        window.location.hash = filterData;
			        },
			        resetFilterData: function () {
                        this.filterData.Login('');

                        this.filterData.SubdivisionsList = '';
                        var subdividionsList = this.filterData.SubdivisionsList.split(separator);
                        if (subdivisonFilterList.length > 0)
                            subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);

			            this.submitFilterData();
			        },
			        expanded: ko.observable(false),
			        toggleCollapse: function () {
			            this.expanded(!this.expanded());
			            return false;
			        }
			    };

            viewModel.toggleLinkText = ko.computed(function () {
                return this.expanded() ? '<%= I18N.SystemUser.UserFilterHide %>' : '<%= I18N.SystemUser.UserFilterShow %>';
            }, viewModel);
            viewModel.deserializeFilterData(window.location.hash);

            $('button').olimpbutton();

            ko.applyBindings(viewModel, block[0]);

            viewModel.submitFilterData();
            tableModel.load();

            var editDialogBlock = $('#edit-dialog');

            editDialogBlock.bind('beforeSubmit', function (ev, data) {
                return validateEmail();
            });

            editDialogBlock.bind('afterSubmit', function (ev, data) {
                $.Calvanex.showSuccess(data.isNew ? '<%= I18N.SystemUser.UserSuccessfullyAdded %>' : '<%= I18N.SystemUser.UserSuccessfullyUpdated %>');
            });

            editDialogBlock.bind('afterApply', function() {
                $("#subdivisions-list").multiselect({
                    url: '<%= Url.Action("LookupSubdivisions") %>',
                    separator: '<%= Model.SubdivisionsSeparator %>',
                    createOnEnter: false,
                    showAddAndRemoveAll: true
                });
            });
        });

        function validateEmail() {
            var validationField = $('.field-validation-valid[data-valmsg-for="Email"]');
            validationField.text("");
            var value = $("#Email").val();
            if (value == undefined || value === "")
                return true;

            var emails = value.split(";");

            var result = true;

            for (var i = 0; i < emails.length; i++) {
                result = $.Calvanex.IsValidEmail(emails[i]);
                if (!result) {
                    validationField.text('<%= I18N.SystemUser.InvalidEmail %>');
                    break;
                }
            }

            return result;
        }
    </script>
</asp:Content>
