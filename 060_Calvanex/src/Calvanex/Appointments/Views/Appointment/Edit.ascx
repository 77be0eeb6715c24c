<%@ Control Language="C#" ClassName="Calvanex.Appointments.Views.Appointment.EditUserControl" Inherits="Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Appointments.ViewModels.AppointmentEditViewModel>" %>
<%@ Import Namespace="Calvanex.I18N" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>
<%@ Import Namespace="Calvanex.UI.LearningCenter.Helpers" %>
<%@ Import Namespace="Calvanex.Appointments.ViewModels" %>
<% Html.EnableClientValidation(); %>
<% using (Html.BeginForm("Edit", "Appointment", FormMethod.Post, new { autocomplete = "off" })) { %>
    <%= Html.HiddenFor(m => m.Appointment.Id, new { data_bind = "value: Id" })%>
	
	<table class="form-table">
		<tr class="first">
			<th><%= Html.LabelFor(m => m.Appointment.Name) %></th>
			<td>				
				<div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m => m.Appointment.Name) %></div>
				<%= Html.TextBoxFor(m => m.Appointment.Name, new { data_bind = "value: Name" }) %>
			</td>
		</tr>
		<tr>
			<th><%= Html.LabelFor(m => m.Appointment.Group) %></th>
			<td>				
				<%= Html.HiddenFor(m => m.Appointment.Group, new { Id = "GroupId" })%>
                <% Html.VirtualScrolling(new ScrollingOptions {
                    Id = "scrolling-group-view",
                    ViewOnly = true,
                    ButtonLinkId = "scrolling-group-btn",
                    ButtonLinkTitle = Calvanex.Appointment.GroupBtn,
                    Locale = Calvanex.Appointment.GroupBtn
                }); %></td>
		</tr>
		<tr>
			<th><%= Html.LabelFor(m => m.ProfilesList) %><a class="profile-tooltip" href="#" title="<%= Domain.Profile.Tooltip %>">(?)</a></th>
			<td>				
				<div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m => m.ProfilesList) %></div>	
					<%= Html.TextBoxFor(m => m.ProfilesList, new { id="profiles", data_bind = "value: ProfilesList" }) %>
			</td>
		</tr>
        <tr class="last">
            <th><%= Html.LabelFor(m => m.Appointment.Description) %></th>
            <td>
                <div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m => m.Appointment.Description) %></div>
                <textarea style="width: 100%;" name="Appointment.Description" data-bind="value: Description"></textarea>
            </td>
        </tr>
	</table>
<% } %>
<script type="text/javascript">
    function onOpen(ev) {
        var params = {
            id: $('#Appointment_Id').val()
        }

        $.post('/Admin/GroupsTreeData/CheckIfDisabledCreateAppointmentWithoutGroup', function (isRestricted) {
            var appointmentCreationRestricted = isRestricted == "True" ? true : false;

            if (appointmentCreationRestricted) {
                <% Html.ScrollingTab(new ScrollingTabOptions
                {
                    ButtonLinkId = "scrolling-group-btn",
                    PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                    DialogId = "edit-dialog",
                    TabId = "group-tree-tab",
                    ScrollingId = "scrolling-group",
                    ScrollingViewId = "scrolling-group-view",
                    SelectWhenOpen = true,
                    ConfirmOnlyWithSelected = true
                });  %>
            } else {
                <% Html.ScrollingTab(new ScrollingTabOptions
                {
                    ButtonLinkId = "scrolling-group-btn",
                    PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                    DialogId = "edit-dialog",
                    TabId = "group-tree-tab",
                    ScrollingId = "scrolling-group",
                    ScrollingViewId = "scrolling-group-view",
                    SelectWhenOpen = true
                });  %>
            }

            var isNew = $("#edit-dialog").data('isNew');

            if (isNew && appointmentCreationRestricted) {
                $.post('/Admin/GroupsTreeData/GetScrollUserGroups', { id: 0 }, function (json) {
                    var employeeGroupView = $("#scrolling-group-view")[0];
                    employeeGroupView.viewOnly = true;
                    employeeGroupView.items = json;

                    if (appointmentCreationRestricted)
                        $('#GroupId').val(json[0].id);
                });
            } else {
                $.post('/Admin/GroupsTreeData/GetScrollAppointmentGroup', params, function (json) {
                    var groupView = $('#scrolling-group-view')[0];
                    groupView.items = json;

                    var selected = groupView.selected;
                    if (selected.length > 0)
                        $('#GroupId').val(selected[0].id);
                });
            }
        });
    };
</script>
