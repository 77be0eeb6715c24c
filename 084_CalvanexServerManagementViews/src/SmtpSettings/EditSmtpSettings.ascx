<%@ Control Language="C#" AutoEventWireup="true" Codebehind="EditSmtpSettings.ascx.cs" Inherits="Calvanex.ServerManagement.Views.SmtpSettings.EditSmtpSettingsUserControl" EnableTheming="false" %>

<%@ Import Namespace="Calvanex.Core.Mvc" %>
<%@ Import Namespace="Calvanex.Domain.Catalogue.Entities" %>
<%@ Import Namespace="Calvanex.Domain.Catalogue.NonPersisted" %>
<%@ Import Namespace="Calvanex.Domain.Catalogue.NonPersisted.Helpers" %>
<%@ Import Namespace="Enums = Calvanex.ServerManagement.ViewModels.Enums" %>
<%@ Import Namespace="Constants = Calvanex.I18N.Calvanex.SmtpSettings" %>
    
<% using (Html.BeginForm("Save", "SmtpSettings", System.Web.Mvc.FormMethod.Post, new { id = "smtp-settings-dialog-form", autocomplete = "off"})) { %>

    <%= Html.HiddenFor(m => m.Id, new { data_bind = "value: currentEditFormSmtpSettings().Id", id = "id-edit" }) %>

    <table class="form-table">
        <tr class="first">
            <th>
                <%= Html.LabelFor(m => m.Name, new { @for = "name-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.Name)%></div>
                <%= Html.TextBoxFor(m => m.Name, new { data_bind = "value: currentEditFormSmtpSettings().Name", id = "name-edit" })%>
            </td>
        </tr>
        <% if (Model.CanChangeTransport) { %><tr>
                <th>                
                    <%= Html.LabelFor(m => m.TransportType, new { @for = "transport-type-edit" })%>
                </th>
                <td>
                    <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.TransportType)%></div>
                    <div>
                        <%=Html.DropDownListFor(m => m.TransportType, new {
                              @class = "notify-option-combobox",
                              data_bind = "value: currentEditFormSmtpSettings().TransportType",
                              id = "transport-type-edit"
                        })%>
                    </div>
                </td>
            </tr>
        <% } %><tr>
            <th>
                    <%= Html.LabelFor(m => m.ServerName, new { @for = "server-name-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.ServerName)%></div>
                <%= Html.TextBoxFor(m => m.ServerName, new { data_bind = "value: currentEditFormSmtpSettings().ServerName, attr: { placeholder: editMSExchangeHostnamePlaceholder}", id = "server-name-edit" })%>
            </td>
        </tr>
        <tr data-bind="visible: editOnly4SMTP">
            <th>
                <%= Html.LabelFor(m => m.ServerPort, new { @for = "server-port-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.ServerPort)%></div>
                <%= Html.TextBoxFor(m => m.ServerPort, new { data_bind = "value: currentEditFormSmtpSettings().ServerPort", id = "server-port-edit" })%>
            </td>
        </tr>
        <tr data-bind="visible: editOnly4SMTP">
            <th>
                <%= Html.LabelFor(m => m.UseSsl, new { @for = "use-ssl-edit" })%>
            </th>
            <td class="checkbox">
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.UseSsl)%></div>
                <%= Html.CheckBoxFor(m => m.UseSsl, new { data_bind = "checked: currentEditFormSmtpSettings().UseSsl", id = "use-ssl-edit" })%>
            </td>
        </tr>
        <tr>
            <th>
                <%= Html.LabelFor(m => m.NotifyOption, new { @for = "notify-option-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.NotifyOption)%></div>
                <div>
                <%=Html.DropDownListFor(m => m.NotifyOption, new {
                      @class = "notify-option-combobox",
                      data_bind = "value: currentEditFormSmtpSettings().NotifyOption",
                      id = "notify-option-edit"
                })%>
                </div>
            </td>
        </tr>
        <tr>
            <th>
                <%= Html.LabelFor(m => m.IncludeLoginAndPasswordIntoNotifications, new { @for = "include-login-and-password-into-notifications-edit" })%>
            </th>
            <td class="checkbox">
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.IncludeLoginAndPasswordIntoNotifications)%></div>
                <div><%= Html.CheckBoxFor(m => m.IncludeLoginAndPasswordIntoNotifications, new { data_bind = "checked: currentEditFormSmtpSettings().IncludeLoginAndPasswordIntoNotifications", id = "include-login-and-password-into-notifications-edit" })%>
                </div>
            </td>
        </tr>
        <tr>
            <th>
                <%= Html.LabelFor(m => m.Upcoming, new { @for = "edit-upcoming" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.Upcoming)%></div>
                <div><%= Html.TextBoxFor(m => m.Upcoming, new { data_bind = "value: currentEditFormSmtpSettings().Upcoming", @class = "upcoming", id = "edit-upcoming"})%></div>
            </td>
        </tr>
        <tr>
            <th>
                <%= Html.LabelFor(m => m.EarlyAccessUpcoming, new { @for = "edit-early-access-upcoming" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.EarlyAccessUpcoming)%></div>
                <div><%= Html.TextBoxFor(m => m.EarlyAccessUpcoming, new { data_bind = "value: currentEditFormSmtpSettings().EarlyAccessUpcoming", @class = "upcoming", id = "edit-early-access-upcoming"})%></div>
            </td>
        </tr>
        <tr>
            <th>
                <%= Html.LabelFor(m => m.Overdue, new { @for = "overdue-edit" })%>
            </th>
            <td>
                <div><%= Html.TextBoxFor(m => m.Overdue, new { id = "overdue-edit"})%></div>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.Overdue)%></div>
            </td>
        </tr>
        <tr>
            <th>
                <%= Html.LabelFor(m => m.Login, new { @for = "login-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.Login)%></div>
                <%= Html.TextBoxFor(m => m.Login, new { data_bind = "value: currentEditFormSmtpSettings().Login", placeholder = Constants.LoginPlaceholder, id = "login-edit" })%>
            </td>
        </tr>
        <tr>
            <th>
                <%= Html.LabelFor(m => m.Password, new { @for = "password-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.Password)%></div>
                <%= Html.TextBoxFor(m => m.Password, new { data_bind = "value: currentEditFormSmtpSettings().Password", type = "password", id = "password-edit" })%>
            </td>
        </tr>
        <tr data-bind="visible: editOnly4SMTP">
            <th>
                <%= Html.LabelFor(m => m.SenderEmail, new { @for = "sender-email-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.SenderEmail)%></div>
                <div><%= Html.TextBoxFor(m => m.SenderEmail, new { data_bind = "value: currentEditFormSmtpSettings().SenderEmail", placeholder = Constants.EmailPlaceholder , id = "sender-email-edit"})%></div>
            </td>
        </tr>
    
    <% if (Model.IsDefaultNode) { %><tr>
            <th>
                <%= Html.LabelFor(m => m.ForAllNodes, new { @for = "for-all-nodes" })%>
            </th>
            <td class="checkbox">
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.ForAllNodes)%></div>
                <%= Html.CheckBoxFor(m => m.ForAllNodes, new { data_bind = "checked: currentEditFormSmtpSettings().ForAllNodes", id = "for-all-nodes" })%>
            </td>
        </tr>
    <% } %><tr>
            <th>
                <%= Html.LabelFor(m => m.IsCurrent, new { @for = "iscurrent-edit" })%>
            </th>
            <td class="checkbox">
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.IsCurrent)%></div>
                <%= Html.CheckBoxFor(m => m.IsCurrent, new { data_bind = "checked: currentEditFormSmtpSettings().IsCurrent", id = "iscurrent-edit" })%>
            </td>
        </tr>
        <tr>
            <th>
                <%= Html.LabelFor(m => m.DisableAutomaticSending, new { @for = "disable-automatic-sending-edit" })%>
            </th>
            <td class="checkbox">
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.DisableAutomaticSending)%></div>
                <%= Html.CheckBoxFor(m => m.DisableAutomaticSending, new { data_bind = "checked: currentEditFormSmtpSettings().DisableAutomaticSending", id = "disable-automatic-sending-edit" })%>
            </td>
        </tr>
        <tr>
            <th>
               <%= Html.LabelFor(m => m.EmployeeNotificationSubject, new { @for = "employeenotificationsubject-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.EmployeeNotificationSubject)%></div>
                <div><%= Html.TextAreaFor(m => m.EmployeeNotificationSubject, new { data_bind = "value: currentEditFormSmtpSettings().EmployeeNotificationSubject", placeholder = Constants.EmployeeNotificationSubjectDefault , id = "employeenotificationsubject-edit"})%></div>
            </td>
        </tr>
        <tr>
            <th>
               <%= Html.LabelFor(m => m.SupervisorNotificationSubject, new { @for = "supervisornotificationsubject-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.SupervisorNotificationSubject)%></div>
                <div>
                    <%= Html.TextAreaFor(m => m.SupervisorNotificationSubject, new { data_bind = "value: currentEditFormSmtpSettings().SupervisorNotificationSubject", placeholder = Constants.SupervisorNotificationSubjectDefault, id = "supervisornotificationsubject-edit"})%>
                </div>
            </td>
        </tr>
        <tr>
            <th>
               <%= Html.LabelFor(m => m.StudyFlowEmployeeNotificationSubject, new { @for = "studyflowemployeenotificationsubject-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.StudyFlowEmployeeNotificationSubject)%></div>
                <div><%= Html.TextAreaFor(m => m.StudyFlowEmployeeNotificationSubject, new { data_bind = "value: currentEditFormSmtpSettings().StudyFlowEmployeeNotificationSubject", placeholder = Constants.StudyFlowEmployeeNotificationSubjectDefault , id = "studyflowemployeenotificationsubject-edit"})%></div>
            </td>
        </tr>
        <tr>
            <th>
               <%= Html.LabelFor(m => m.StudyFlowSupervisorNotificationSubject, new { @for = "studyflowsupervisornotificationsubject-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.StudyFlowSupervisorNotificationSubject)%></div>
                <div><%= Html.TextAreaFor(m => m.StudyFlowSupervisorNotificationSubject, new { data_bind = "value: currentEditFormSmtpSettings().StudyFlowSupervisorNotificationSubject", placeholder = Constants.StudyFlowSupervisorNotificationSubjectDefault , id = "studyflowsupervisornotificationsubject-edit"})%></div>
            </td>
        </tr>
        <tr>
            <th>
               <%= Html.LabelFor(m => m.EmployeeEmailNotificationSalutation, new { @for = "employeeemailnotificationsalutation-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.EmployeeEmailNotificationSalutation)%></div>
                <div><%= Html.TextAreaFor(m => m.EmployeeEmailNotificationSalutation, new { data_bind = "value: currentEditFormSmtpSettings().EmployeeEmailNotificationSalutation", placeholder = Constants.EmployeeEmailNotificationSalutationDefault , id = "employeeemailnotificationsalutation-edit"})%></div>
            </td>
        </tr>
        <tr>
            <th>
               <%= Html.LabelFor(m => m.EmployeeEmailNotificationPassProfileExam, new { @for = "employeeemailnotificationpassprofileexam-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.EmployeeEmailNotificationPassProfileExam)%></div>
                <div><%= Html.TextAreaFor(m => m.EmployeeEmailNotificationPassProfileExam, new { data_bind = "value: currentEditFormSmtpSettings().EmployeeEmailNotificationPassProfileExam", placeholder = Constants.EmployeeEmailNotificationPassProfileExamDefault , id = "employeeemailnotificationpassprofileexam-edit"})%></div>
            </td>
        </tr>
        <tr>
            <th>
               <%= Html.LabelFor(m => m.EmployeeEmailNotificationExamsList, new { @for = "employeeemailnotificationexamslist-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.EmployeeEmailNotificationExamsList)%></div>
                <div><%= Html.TextAreaFor(m => m.EmployeeEmailNotificationExamsList, new { data_bind = "value: currentEditFormSmtpSettings().EmployeeEmailNotificationExamsList", placeholder = Constants.EmployeeEmailNotificationExamsListDefault , id = "employeeemailnotificationexamslist-edit"})%></div>
            </td>
        </tr>
        <tr class="last">
            <th>
               <%= Html.LabelFor(m => m.SupervisorsEmailNotificationSalutation, new { @for = "supervisorsemailnotificationsalutation-edit" })%>
            </th>
            <td>
                <div class="calvanex-validation-error"><%=Html.ValidationMessageFor(m => m.SupervisorsEmailNotificationSalutation)%></div>
                <div><%= Html.TextAreaFor(m => m.SupervisorsEmailNotificationSalutation, new { data_bind = "value: currentEditFormSmtpSettings().SupervisorsEmailNotificationSalutation", placeholder = Constants.SupervisorsEmailNotificationSalutationDefault, id = "supervisorsemailnotificationsalutation-edit"})%></div>
            </td>
        </tr>
    </table>
<% } %>
<script type="text/javascript">
    function disableisCurrentEditSettingElementIfNeeded(isForAllNodesSettingElementChecked) {
        var isCurrentSettingElement = $('#iscurrent-edit');

        if (isForAllNodesSettingElementChecked) {
            isCurrentSettingElement.attr('disabled', true).prop('checked', true);
        } else {
            isCurrentSettingElement.attr('disabled', false);
        }
    }

    $(function () {
        $(".notify-option-combobox").combobox();

        var parent = $("#smtp-settings-edit-dialog").parent()[0];
        var editSubmit = $(parent).find("button")[0];

        $("#edit-upcoming").multiple({
            submitButton: editSubmit,
			additionalMultiplyControl: '#edit-early-access-upcoming',
            validation: {
                minRangeNumber: 0
            }
        });

        $("#edit-early-access-upcoming").multiple({
            submitButton: editSubmit,
			additionalMultiplyControl: '#edit-upcoming',
            canRemoveAll: true
        });

        <% if (Model.IsDefaultNode) { %>
        var forAllNodesSettingElement = $('#for-all-nodes');

        disableisCurrentEditSettingElementIfNeeded(forAllNodesSettingElement.is(':checked'));

        forAllNodesSettingElement.click(function (e) {
            disableisCurrentEditSettingElementIfNeeded(forAllNodesSettingElement.is(':checked'));
        });
        <% } %>
    });
</script>
