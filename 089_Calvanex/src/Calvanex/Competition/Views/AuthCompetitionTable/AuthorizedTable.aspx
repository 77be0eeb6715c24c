<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="/Views/Shared/AuthUser.master" CodeBehind="AuthorizedTable.aspx.cs" Inherits="Calvanex.Competition.Views.AuthCompetitionTable.AuthorizedTablePage" Culture="auto" UICulture="auto" %>
<%@ Import Namespace="Calvanex.I18N.Calvanex" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>
<%@ Import Namespace="Calvanex.Domain.LearningCenter.Entities" %>
<asp:Content ContentPlaceHolderID="Calvanex_Head" runat="server">
    <title><%= AuthCompetitionTable.AuthTablePageTitle %></title>
</asp:Content>

<asp:Content ContentPlaceHolderID="Calvanex_Js" runat="server">
    <% if (!string.IsNullOrWhiteSpace(Model.ErrorMessage))
       { %>
    <script type="text/javascript">
            $(function() {
                $.Calvanex.showError(<%= HttpUtility.JavaScriptStringEncode(Model.ErrorMessage, true)%>);
            });
        </script>
    <% } %>
    <% if (Model.IsTrainingMaterial || Model.CompetitionType == CompetitionType.SyncAnswerCompetition)
       {
           Platform.RenderExtensions("/calvanex/competition/sync/cache/js");
       } %>
</asp:Content>

<asp:Content ContentPlaceHolderID="Calvanex_Content" runat="server">
    <h1><%= AuthCompetitionTable.AuthCompetition %></h1>
    <div class="block" id="authorized-table">
        <table class="form-table">
            <tr class="first">
                <th><%= AuthCompetitionTable.Participant %>: </th>
                <td>
                    <strong><%: Model.Table.Name %></strong>
                </td>
            </tr>
            <tr class="last">
                <td colspan="2">
                    <% if (Model.CompetitionType == CompetitionType.Cannons && !Model.IsTrainingMaterial)
                       { %>
                    <%= Html.ActionLink(AuthCompetitionTable.Continue, "RedirectAuthorizedBack", new { returnUrl = ViewData["returnUrl"] })%>
                    <% } else { %>
                    <button id="continue-button"><%= AuthCompetitionTable.Continue%></button>
                    <% } %>
                    <%= Html.ActionLink(AuthCompetitionTable.LogOut, "LogOut", new { idTable = Model.Table.Id, returnUrl = ViewData["returnUrl"] })%>
                </td>
            </tr>
        </table>
    </div>

    <h1><%= AuthCompetitionTable.DemoInfo%></h1>
    <div class="block" id="chart">
        <% if (Model.CompetitionType == CompetitionType.Cannons)
           { %>
        <%= Html.ActionLink(AuthCompetitionTable.Diagram, "Index", new { area = "CompetitionChart" })%>
        <% } else { %>
            <%= Html.ActionLink(AuthCompetitionTable.Diagram, "Index", new { area = "SyncAnswerCompetitionChart" })%>
            <button id="demo-table-button"><%= AuthCompetitionTable.DemoTableBtn %></button>
        <% } %>
    </div>

    <script>
        $(function () {
            <% if (Model.IsTrainingMaterial || Model.CompetitionType == CompetitionType.SyncAnswerCompetition)
               { %>
                var casheInfoUrl;
               <% if (Model.CompetitionType == CompetitionType.SyncAnswerCompetition)
                  { %>
                    casheInfoUrl = '<%= Url.Action("SyncCompetitionCasheInfo", "AuthCompetitionTable") %>';
                <% }
                  else
                  { %>
                    casheInfoUrl = '<%= Url.Action("CompetitionCasheInfo", "AuthCompetitionTable") %>';
                <% } %>
                var getCasheUrl = '<%= Url.Action("GetCachedJson") %>',
                    gameTableUrl = '<%= Url.Action("RedirectAuthorizedBack", new { returnUrl = ViewData["returnUrl"] })%>',
                    errorUrl = '<%= Url.Action("Splash", "Competition") %>';

                var demoTableUrl = '<%= Url.Action("Splash", "SyncAnswerCompetition") %>';
                var clearDataUrl = '<%= Url.Action("ClearData", "CompetitionSettings", new { Area = "Admin" }) %>';

            $('#demo-table-button').on('click', function () {
                    updateLocalCacheIfNeededAndRedirectTo(demoTableUrl, casheInfoUrl, getCasheUrl, errorUrl, clearDataUrl);
                });
            $('#continue-button').on('click', function () {
                    updateLocalCacheIfNeededAndRedirectTo(gameTableUrl, casheInfoUrl, getCasheUrl, errorUrl, clearDataUrl);
                });
          <% } %>

            $('#chart a, #authorized-table a').olimpbutton();
            $('#chart button, #authorized-table button').olimpbutton();
        });
    </script>
</asp:Content>
