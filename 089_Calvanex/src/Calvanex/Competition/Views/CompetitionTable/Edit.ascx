<%@ Control Language="C#" Inherits="Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Competition.ViewModels.CompetitionTableEditViewModel>"%>
<%@ Import Namespace="Calvanex.I18N.Calvanex" %>
<% using (Html.BeginForm("Edit", "CompetitionTable", FormMethod.Post, new { autocomplete = "off" })) { %> <% Html.EnableClientValidation(); %>
	<%= Html.HiddenFor(m=>m.Table.Id, new { data_bind = "value: Id" }) %>
	<%= Html.HiddenFor(m=>m.Table.AuthGuid, new { data_bind = "value: AuthGuid" }) %>
	<%= Html.HiddenFor(m=>m.Table.IsRegistered, new { data_bind = "value: IsRegistered() ? 'true' : 'false'" }) %>
	
	<table class="form-table">
		<tr class="first">
			<th><%= Html.LabelFor(m=>m.Table.Name) %></th>
			<td>				
				<div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m=>m.Table.Name) %></div>
				<%= Html.TextBoxFor(m=>m.Table.Name, new { data_bind = "value: Name" }) %>
			</td>
		</tr>
		<tr class="last">
			<th><%= Html.LabelFor(m=>m.Table.Password) %></th>
			<td>				
				<div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m=>m.Table.Password) %></div>
				<%= Html.TextBoxFor(m=>m.Table.Password, new { data_bind = "value: Password" }) %>
			</td>
		</tr>
	</table>
<% } %>	
