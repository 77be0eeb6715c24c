<%@ Control Language="C#" Inherits="Calvanex.CoursesManager.Views.Info.CourseInfoTemplatesUserControl" %>
<%@ Import Namespace="System.Web.Mvc.Html" %>
<% Html.RenderPartial("AnswerResultTemplate"); %><script id="question-info-action" type="text/html">
    <a href="#" class="icon icon-info action" data-bind="click: $.Calvanex.CoursesManager.Info.TreeInfo.showQuestionInfo" title='<%= Calvanex.I18N.Calvanex.Courses.ViewQuestoin %>'></a>
</script>

<% if (Model.CanDeleteTickets) { %>
<script id="delete-button-template" type="text/html">
	    <button data-bind="click: deleteTicket"><%= Calvanex.I18N.Calvanex.Courses.DeleteTicket %></button>
    </script>	   
<% } %>
