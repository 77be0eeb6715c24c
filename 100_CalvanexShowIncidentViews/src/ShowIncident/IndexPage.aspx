<%@ Page Language="C#" MasterPageFile="/Views/Shared/PdfLayout.master" CodeBehind="IndexPage.aspx.cs" Inherits="Calvanex.ShowIncident.Views.ShowIncident.IndexPage" %>
<%@ Import Namespace="System.Web.Mvc" %>
<%@ Import Namespace="System.Web.Mvc.Html" %>
<%@ Import Namespace="Calvanex.Briefing.UI" %>

<asp:Content ContentPlaceHolderID="Briefing_Css" runat="server">
    <style type="text/css">
        #actionFrom, #navigationForm { vertical-align: top; }

        #goToMainPageButton, #goToPrevPageButton {
            display: inline-block;
            margin: 10px 10px 0 10px;
            text-transform: uppercase;
            width: 310px;
        }

        .tab{
            height: auto !important;
        }
    </style>
</asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_Js" runat="server">
    <script src="<%= Url.Content("~/Scripts/pdfjs-viewer/viewer.js") %>" type="text/javascript"></script>
    <script type="text/javascript">
        function GetFileUrl() {
            return '<%= Url.Action("GetFile", new { id = Model.IncidentId }) %>';
        }
    </script>
</asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_Sidebar" runat="server">
    <% Html.Tab(true, Model.IncidentName, string.Empty, "javascript: void(0);"); %></asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_SidebarFooter" runat="server">
    <% if (Model.Logins.Count > 0)
       {
           using (Html.BeginForm("ConfirmIncident", "AuthUser", new { id = "actionForm", area = string.Empty, incidentId = Model.IncidentId, sessionId = Model.SessionId }, FormMethod.Post))
           {
               Html.BriefingSubmit("С происшествием ознакомлен", new { @class = "sidebar-system-button" });
           }
           Html.CollapsibleSessionParticipants(Model.Logins);
       }
       else
       {
           Html.BriefingButton("С происшествием ознакомлен", "javascript: window.history.go(-1);", new { @class = "sidebar-system-button" });
       } %></asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_SidebarBottom" runat="server">
    <% if (Model.Logins.Count > 0)
       {
           using (Html.BeginForm("ConfirmIncident", "AuthUser", new { id = "actionForm", area = string.Empty, incidentId = Model.IncidentId, sessionId = Model.SessionId }, FormMethod.Post))
           {
               Html.BriefingSubmit("С происшествием ознакомлен", new { @class = "sidebar-system-button" });
           }
           Html.CollapsibleSessionParticipants(Model.Logins);
       }
       else
       {
           Html.BriefingButton("С происшествием ознакомлен", "javascript: window.history.go(-1);", new { @class = "sidebar-system-button" });
       } %></asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_Content" runat="server">
</asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_Panel" runat="server">
    <div class="container-fluid">
    </div>
    <% using (Html.BeginForm("Index", "Splash", FormMethod.Post, new { id = "navigationForm" }))
       {
           Html.BriefingSubmit("На главную", new { id = "goToMainPageButton" });
       }
       Html.BriefingButton("Закончить просмотр", "javascript: window.history.go(-1);", new { id = "goToPrevPageButton" }); %></asp:Content>
