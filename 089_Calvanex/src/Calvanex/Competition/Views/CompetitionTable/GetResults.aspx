<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/CompetitionAdmin.master" Inherits="Calvanex.Core.Mvc.CalvanexViewPage<object>" %>
<%@ Import Namespace="Calvanex.I18N.Calvanex" %>

<asp:Content ContentPlaceHolderID="Calvanex_Competition_Content" runat="server">
	
    <div class="print-block" style="height: 19px;">
        <a href="<%: Url.Action("Print", "CompetitionTable") %>" target="_blank" class="right">
            <span class="print-link"><%= Calvanex.I18N.PlatformShared.PrintLink %></span>
            <div class="icon icon-print"></div>
        </a>
    </div>

    <h1><%= CompetitionSettings.Results %></h1>		
	
    <div class="block">
		<% Html.Table(new Calvanex.UI.Helpers.TableOptions
        {
            SelectUrl = Url.Action("GetResultsData"),
            DefaultSortColumn = "Place",
            PagingAllowAll = true,
            Columns = new[] {
                new Calvanex.UI.Helpers.ColumnOptions("Place", CompetitionTable.Place),
                new Calvanex.UI.Helpers.ColumnOptions("Name", CompetitionTable.Name),
                new Calvanex.UI.Helpers.ColumnOptions("QuestionCount", CompetitionTable.QuestionCount),
                new Calvanex.UI.Helpers.ColumnOptions("QuestionAnswered", CompetitionTable.QuestionAnswered),
                new Calvanex.UI.Helpers.ColumnOptions("QuestionError", CompetitionTable.QuestionError) }
        }); %>
    </div>

</asp:Content>
