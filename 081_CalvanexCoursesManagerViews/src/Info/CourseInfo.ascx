<%@ Control Language="C#" Inherits="Calvanex.CoursesManager.Views.Info.CourseInfoUserControl" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>
<div id="course-info">
	<h1 data-bind="text: courseName"></h1>	
	<div class="block">
		<table class="form-table">
			<tr class="first">		
				<th><%= Calvanex.I18N.Calvanex.Courses.TicketCount %></th>
				<td data-bind="text: tickets().length"></td>
			</tr>		
			<tr>		
				<th><%= Calvanex.I18N.Calvanex.Courses.QuestionCountInTicket %></th>
				<td data-bind="text: ticketSize"></td>
			</tr>	
			<tr data-bind="visible: !isQuestionnaire()">		
				<th><%= Calvanex.I18N.Calvanex.Courses.ErrorCount %></th>
				<td data-bind="text: maxErrors"></td>
			</tr>
			<tr class='last'>		
				<th><%= Calvanex.I18N.Calvanex.Courses.Tickets %></th>
				<td>
					<select data-bind="
						options: tickets, 
						optionsText: 'title', 
						value: selectedTicket">
					</select>
				</td>
			</tr>			
		</table>
	</div>
        
	<h1 data-bind="text: selectedTicketTitle"></h1>	    
</div>

<div class="block">
	<% Html.Table(new TableOptions
	   {
	       DeferredInitializationScriptRendering = true,
	       Sorting = false,
	       Paging = false,
	       Columns = new ColumnOptions[]
	       {
	           new ColumnOptions("Number", Calvanex.I18N.Domain.Attempt.Number, null, true, null),
	           new ColumnOptions("Text", Calvanex.I18N.Domain.Attempt.Question, null, true, null)
	           {
	               TemplateId = "question-template"
	           }
	       },
	       Actions = new RowAction[] { new TemplateAction("question-info-action") }
	   }, new { id = "ticket-questions" }); %></div>

<% if (Model.CanDeleteTickets) { %>
<div id="ticket-actions" data-bind="if: allowDeleteTickets">
        <div data-bind="template: {
            name: 'delete-button-template',
            afterRender: pretifyButton }">
    	</div>
    </div>
<% } %>
