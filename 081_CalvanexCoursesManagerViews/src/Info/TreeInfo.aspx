<%@ Page Language="C#" MasterPageFile="/Views/Shared/Courses.master" Inherits="Calvanex.CoursesManager.Views.Info.TreeInfoPage" %>
<%@ Import Namespace="System.Web.Mvc.Html" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>
<%@ Import Namespace="Calvanex.UI.LearningCenter.Helpers" %>
<asp:Content ContentPlaceHolderID="Calvanex_Courses_Js" runat="server">
    <% Platform.RenderExtensions("/calvanex/courses-manager/info/tree-info/layout/js"); %><script>
        $.Calvanex.CoursesManager.Info.TreeInfo.init(
            <%= Model.CanDeleteTickets.ToString().ToLower() %>,
            '<%= Url.Action("QuestionInfo", "Archive") %>',
            '<%= Url.Action("GetTicketInfo", new { controller = "Info" }) %>',
            '<%= Url.Action("GetCourseInfo", new { controller = "Info" }) %>',
            '<%= Url.Action("DeleteTicket", new { controller = "Info" }) %>');
    </script>
</asp:Content>

<asp:Content ContentPlaceHolderID="Calvanex_Courses_Content" runat="server">
		
	<h1><%= Calvanex.I18N.Calvanex.Courses.Info %></h1>	
	<div class="block">
	<% Html.Catalogue(new CatalogueOptions
	   {
	       SelectUrl = Url.Action("GetCourse"),
	       TemplateEngine = TemplateEngines.Knockout,
	       ShowCheckBoxes = false,
	       MaterialLink = "javascript:$.Calvanex.CoursesManager.Info.TreeInfo.showCourseInfo({id});"
	   }); %></div>
	
    <% Html.RenderPartial("CourseInfoTemplates"); %><div id="course-info-dialog" style="display: none">
	<% Html.RenderPartial("CourseInfo"); %></div>
	
    <% Html.TableInitializationScript("ticket-questions");
       Html.RenderPartial("QuestionTemplate"); %><div id="question-info-dialog"></div>

</asp:Content>
