<%@ Control Language="C#" AutoEventWireup="true" Inherits="Calvanex.Programs.Views.DistributionDocs.EditUserControl" %>
<%@ Import Namespace="Calvanex.Programs" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>
<%@ Import Namespace="System.Web.Optimization" %>


<% Html.EnableClientValidation();%>
<% using (Html.BeginForm("Edit", "DistributionDocs")) {%>
	<%= Html.HiddenFor(m => m.Doc.Id, new { data_bind = "value: Id" })%>	
	<table class="form-table">
		<tr class="first">
			<th><%= Html.LabelFor(m => m.Doc.Name, "Наименование") %></th>
			<td>				
				<div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m => m.Doc.Name) %></div>
				<%= Html.TextBoxFor(m => m.Doc.Name, new { data_bind = "value: Name" })%>
			</td>
		</tr>
        <tr>
            <th><%= Html.LabelFor(m => m.Doc.PassUntil)%></th>
			<td>
			    <div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m => m.Doc.PassUntil)%></div>
				<div><%= Html.TextBoxFor(m => m.Doc.PassUntil, new { id = "edit-pass-until", data_bind = "value: PassUntil" })%>
				</div>
			</td>
		</tr>
        <tr>
            <th><%= Html.LabelFor(m => m.Doc.ForAllWolkers) %></th>
            <td class="checkbox"><%= Html.CheckBoxFor(m => m.Doc.ForAllWolkers, new {id= "edit-for-all-workers-checkbox", data_bind = "checked: ForAllWolkers" })%></td>
        </tr>

        <tr class="last">
            <th>Подразделения</th>
            <td>
                <div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m => m.SubdivisionsList) %></div>
                <div>
                    <%= Html.TextBoxFor(m => m.SubdivisionsList, new { id = "edit-subdivisions-list", data_bind = "value: SubdivisionsList" }) %>
                </div>
            </td>
        </tr>
	</table>
	
<% } %>
