<%@ Page Language="C#" MasterPageFile="/Views/Shared/Register.master" Inherits="Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Activity.ViewModels.CommissionViewModel>" %>
<%@ Import Namespace="Calvanex.Activity.ViewModels" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>

<asp:Content ID="registerContent" ContentPlaceHolderID="Calvanex_Register_Css" runat="server">
    <style>
        .hide-elements {
            display: none;
        }
    </style>
</asp:Content>

<asp:Content ID="registerScriptContent" ContentPlaceHolderID="Calvanex_Register_Js" runat="server">
    <%  Html.EnableClientValidation(); %><script type="text/javascript">
		var defaultCommission = { Id: 0, Name: '' };

		viewModel = window.viewModel = {
			currentCommissionId: ko.observable('<%: Model.CommissionId %>'),
			currentCommissionName: ko.observable('<%: Model.CommissionName %>'),
			editCommissionId: ko.observable(defaultCommission.Id),
			editCommissionName: ko.observable(defaultCommission.Name),

			deleteCommission: function () {
				if (this.currentCommissionId() === '0') {
					$.Calvanex.showWarning('<%: I18N.Calvanex.Commission.CommissionNotFound%>');
					return;
				}

				var modal = window.calvanexModalService._modals()
					.find(function (modal) { return modal._id() === "modalDeleteConfirm" })
				if (modal && !modal._isOpen())
					window.calvanexModalService.open("modalDeleteConfirm");
			},
			addCommission: function () {
				this.editCommissionId(defaultCommission.Id);
				this.editCommissionName(defaultCommission.Name);

				resetValidError();

				$('#commission-edit-dialog').olimpsyncformdialog({
					title: '<%: I18N.Calvanex.Commission.NewComissionTitle %>',
					saveText: '<%: I18N.Calvanex.Commission.SaveText%>',
					cancelText: '<%: I18N.Calvanex.Commission.CancelText%>',
				});

				$('#commission-edit-dialog').olimpsyncformdialog('open');
			},
			renameCommission: function () {
                resetValidError();

				$('#commission-edit-dialog').olimpsyncformdialog(
					{
						title: '<%: I18N.Calvanex.Commission.EditCommissionTitle%>',
                        saveText: '<%: I18N.Calvanex.Commission.SaveText%>',
	                    cancelText: '<%: I18N.Calvanex.Commission.CancelText%>'
					});

				if (this.currentCommissionId() === '0') {
					return;
				}
				this.editCommissionId(this.currentCommissionId());
				this.editCommissionName(this.currentCommissionName());
				$('#commission-edit-dialog').olimpsyncformdialog('open');
			}
		};

	    viewModel.renameCommissionClass = ko.computed(function () {
	        return this.currentCommissionId() !== 0 ? 'icon icon-pencil-active' : 'icon icon-pencil-inactive';
	    }, viewModel);

	    viewModel.deleteCommissionClass = ko.computed(function () {
	        return this.currentCommissionId() !== 0 ? 'icon icon-delete-active' : 'icon icon-delete-inactive';
		}, viewModel);

		var additionalFieldsModel = {
            currentCommissionId: ko.observable('<%: Model.CommissionId %>'),
            createDateText: ko.observable('<%: Model.CreateDate %>'),
			showOrderForm: ko.observable(false),
            toggleOrderFormCollapse: function () {
                this.showOrderForm(!this.showOrderForm());
                return false;
            },
		};

        additionalFieldsModel.toggleOrderFormText = ko.computed(function () {
            return this.showOrderForm() ? '<%: I18N.Calvanex.Commission.Hide %>' : '<%: I18N.Calvanex.Commission.Show %>';
        }, additionalFieldsModel);

        additionalFieldsModel.toggleOrderFormClass = ko.computed(function () {
            return this.showOrderForm() ? 'block' : 'block hidden-block';
        }, additionalFieldsModel);


		$(function () {
            var modalWrapper = $('#modalDeleteConfirmWrapper');

            if (modalWrapper.length > 0) {
				modalWrapper.on('confirm', function (e) {
                    $('#delete-commission-form').submit();
                });
			}

			<% if (!string.IsNullOrEmpty(Model.Message))
			   {
			      if (Model.SaveSuccess)
			      {%>
				$.Calvanex.showSuccess('<%: Model.Message %>');
			<%}
			      else if (Model.Error)
			      {%>
				$.Calvanex.showError('<%: Model.Message %>');
			<%}
			      else
			      {%>
				$.Calvanex.showWarning('<%: Model.Message %>');
            <%}
			   }
			%>

<%if (Model.ShowSuccessRemove && !Model.Error)
  {%>
            setTimeout(function () {
				$.Calvanex.showMessageNotify(
					"success-remove-notify",
					"<%: I18N.Calvanex.Commission.CommissionSuccessfullyDeleted %>",
					$.Calvanex.messageNotifyType.success,
					5000
				);
            }, 100);
<%}%>

			$('.date-picker').datepicker({ changeMonth: true, changeYear: true }).mask("99.99.99?99");

            setStartPositionForDateInputAfterFocus('.date-picker');

			ko.applyBindings(viewModel, $('#commission-block')[0]);

            ko.applyBindings(additionalFieldsModel, $('#commission-edit-form')[0]);

			$('#edit-dialog').bind('afterApply', function () {
				var self = $(this),
					textBox = self.find('#commissioner-role');

				self.find('#commissioner-role').combobox({
					source: function (request, response) {
						$.post('<%: Url.Action("LookupRole") %>', { filter: request.term }, response);
					}
				});

				var isChairman = self.find('#is-chairman').on('click', function () {
					var roleName = '<%: Calvanex.I18N.Domain.Commissioner.ChairmanRole %>';

					if ($(this).prop('checked')) {
						textBox.val(roleName).combobox('option', 'disabled', true);
					} else {
						textBox.val('').combobox('option', 'disabled', false);
					}
				}).prop('checked');

				textBox.combobox('option', 'disabled', isChairman);
			}).bind('afterSubmit', function (ev, data) {
				$('#commissioners-table').data('viewModel').reload();
			});

			$('#current-commission').combobox();

			ko.computed(function () {
				$('#commissioners-block').css('display', this.currentCommissionId() !== '0' ? 'block' : 'none');
                $('#commission-edit-form-block').css('display', this.currentCommissionId() !== '0' ? 'block' : 'none'); 
			}, window.viewModel);


			$('#commissions-id').combobox({
				source: function (request, response) {
					$.post('<%:Url.Action("GetCommissions")%>',
						{ filter: request.term },
						response
					);
				},
				autocompleteWithValue: true
			});

			var combo = $('#commissions-id').data('ui-combobox');
			combo.textBox.val(viewModel.currentCommissionName());

			viewModel.currentCommissionName.subscribe(function () {
				viewModel.currentCommissionId(combo.element.val());
				$('#switch-commission-form').submit();
			});

			var submitCommissionEditPseudoButton = $('#submit-commission-edit-form');
			submitCommissionEditPseudoButton.olimpbutton();
			submitCommissionEditPseudoButton.on('click', function () {
				$('#commission-edit-form').submit();
			});
		});

		function resetValidError() {
            var $form = $("#commission-edit-dialog form");
            var $validator = $form.validate();
            var $errors = $form.find(".field-validation-error span");
            $errors.each(function () { $validator.settings.success($(this)); });
            $validator.resetForm();
        }
    </script>
</asp:Content>

<asp:Content ID="content" ContentPlaceHolderID="Calvanex_Register_Content" runat="server">
	<% Platform.RenderExtensions("/valritia-webcomponents"); %><calvanex-modal-confirm
        id="modalDeleteConfirmWrapper"
        modal-id="modalDeleteConfirm"
        message="<%: I18N.Calvanex.Commission.DeleteCommissionConfirmMsg %>"
        optional-message="<%: I18N.PlatformShared.ConfirmAction %>"
        locale="<%:System.Globalization.CultureInfo.CurrentUICulture.Name%>"
		cancel-button-title="<%: I18N.PlatformShared.Back %>"
		confirm-button-title="<%: I18N.PlatformShared.Delete %>">
    </calvanex-modal-confirm>
	
	<calvanex-modal-confirm
        id="modalDeleteComissionerConfirmWrapper"
        modal-id="modalDeleteComissionerConfirm"
        message="<%: I18N.Calvanex.Commission.DeleteCommissioner %>"
        optional-message="<%: I18N.PlatformShared.ConfirmAction %>"
        locale="<%:System.Globalization.CultureInfo.CurrentUICulture.Name%>"
		cancel-button-title="<%: I18N.PlatformShared.Back %>"
		confirm-button-title="<%: I18N.PlatformShared.Delete %>">
    </calvanex-modal-confirm>

	<calvanex-notify id="success-remove-notify" top="20px" margin="0 100px"></calvanex-notify>

	<h1><%: I18N.Calvanex.Commission.Commissions%></h1>

    <div id="commission-block">
        <% using (Html.BeginForm("DeleteCommission", "Commission", FormMethod.Post, new{ id = "delete-commission-form", autocomplete="off" } ))
           {%>
        <%: Html.HiddenFor(m => m.CommissionId, new {data_bind = "value: currentCommissionId"}) %>
        <%: Html.HiddenFor(m => m.CommissionName, new {data_bind = "value: currentCommissionName"}) %>
        <% } %>
        <% using (Html.BeginForm("Index", "Commission", FormMethod.Get, new {id = "switch-commission-form", @class = "block", autocomplete = "off"}))
           { %>
        <%: Html.HiddenFor(m => m.CommissionId, new {data_bind = "attr: { 'value': currentCommissionId }"}) %>

		    <table class="form-table">
			    <tr class="first last">		
				    <th><label><%: I18N.Calvanex.Commission.SelectCommission %>:</label></th>
				    <td>
                        <%: Html.TextBoxFor(m => m.CommissionName, new { Id = "commissions-id", data_bind = "value: currentCommissionName"}) %>
                    </td>
                    <td style="width: 1px;">
                        <a data-bind="click: addCommission"
                            href="#" 
                            class="action icon icon-add" 
                            style="margin-left:10px;" 
                            title="<%: I18N.Calvanex.Commission.AddNewTitile %>">
                        </a>
                    </td>
                    <td style="width: 1px;">
                        <a data-bind="click: renameCommission, attr: { 'class': renameCommissionClass }"
                            href="#" 
                            style="margin-left:10px;" 
                            title="<%: I18N.Calvanex.Commission.RenameCommissionTitle %>">
                        </a>
                    </td>
                    <td style="width: 1px;">
                        <a data-bind="click: deleteCommission, attr: { 'class': deleteCommissionClass }"
                            href="#" 
                            style="margin-left:10px;" 
                            title="<%: I18N.Calvanex.Commission.DeleteCommissionTitle %>">
                        </a>
                    </td>
			    </tr>						
		    </table>	
	    <% } %><div id ="commission-edit-dialog" style="display:none;">
        <% Html.RenderPartial("EditCommission", new CommissionEditViewModel()); %></div>  
    </div>          
			
    <div id="commissioners-block">
        <h1><%: I18N.Calvanex.Commission.CommisionMembers %></h1>
        <div class="block">	
	        <% Html.Table(new TableOptions
	                       {
	                           SelectUrl = Url.Action("GetCommissioners", new {commissionId = Model.CommissionId}),
	                           Paging = false,
	                           Adding = new AddingOptions
	                                    {
	                                        Text = I18N.Calvanex.Commission.AddText,
	                                        New = new
	                                              {
                                                      Id = 0,
	                                                  FullName = string.Empty,
                                                      Position = string.Empty,
                                                      IsChairman = false,
                                                      Role = string.Empty,
                                                      CommissionId = Model.CommissionId
	                                              }
	                                    },
	                           Columns = new[]
	                                     {
	                                         new ColumnOptions("FullName", I18N.Domain.Commissioner.FullName),
	                                         new ColumnOptions("Position", I18N.Domain.Commissioner.Position),
	                                         new ColumnOptions("Role", I18N.Domain.Commissioner.Role)
	                                     },
	                           Actions = new RowAction[]
	                                     {
	                                         new EditAction("edit-dialog",
	                                                        new DialogOptions
	                                                        {
	                                                            Title = I18N.Calvanex.Commission.EditCommissioner,
	                                                            AddingTitle = I18N.Calvanex.Commission.
	                                                                CreateCommissioner
	                                                        }),
	                                         new DeleteAction(Url.Action("DeleteCommissioner"),
	                                                          I18N.Calvanex.Commission.DeleteCommissioner,
	                                                          "function getData(row){return {id: row.Id(), fullName: row.FullName()}}")
	                                         {
	                                             ConfirmModalId = "modalDeleteComissionerConfirm",
	                                             Notification = string.Format("{{notufyId:\"success-remove-notify\", message: \"{0}\", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}", I18N.Calvanex.Appointment.AppointmentSuccessfullyDeleted)
	                                         }
	                                     }
	                       },
	             new {id = "commissioners-table"}); %></div>
    </div>

	<div id="commission-edit-form-block" class="hide-elements">
		<div>
			<% using (Html.BeginForm("Save", "Commission", FormMethod.Post, new{ id = "commission-edit-form", autocomplete="off" }))
		    {
		        Html.RenderPartial("EditOrder");
		    } %></div>
		<div style="padding-bottom: 10px;">
			<a id="submit-commission-edit-form"><%: I18N.PlatformShared.Save%></a>
		</div>
	</div>

    <div id="edit-dialog"  style="display: none">
		<% Html.RenderPartial("EditCommissioner", new CommissionerViewModel { CommissionId = Model.CommissionId }); %></div>
</asp:Content>
