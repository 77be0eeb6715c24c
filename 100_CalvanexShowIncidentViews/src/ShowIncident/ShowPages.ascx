<%@ Control Language="C#" CodeBehind="ShowPages.ascx.cs" Inherits="Calvanex.ShowIncident.Views.ShowIncident.ShowPagesUserControl" %>
<% int pageNumber = 1;
   foreach (int page in Model.PagesList)
   {
       if (pageNumber == 1)
       { %><div id="left-page" class="page first">
	<% }
       else if (pageNumber == Model.PagesList.Count)
       { %><div id="right-page" class="page last">
	<% }
       else
       { %><div id="left-page" class="page">
	<% } %><img height="1012px" src="<%= Url.Action("GetPageImage", new { page = page, incidentId = Model.IncidentId }) %>"/>
	</div>	
	<% pageNumber++;
   } %><script type="text/javascript">
	$(".page").click(function(){
		var next = true;
		if($(this).hasClass("first")){
			next = false;
		}
		$.post('<%= Url.Action("ShowPages") %>', 'count=2&lastId=' + <%= Model.LastId %> +'&incidentId=<%= Model.IncidentId %>&next=' + next, function(html) {
				$("#columns-box").html(html);
		})
	})	
</script>	
