<%@ Page Language="C#" MasterPageFile="/Views/Shared/PdfLayout.master" CodeBehind="IndexPage.aspx.cs" Inherits="Calvanex.ShowIncident.Views.ShowDocument.IndexPage" %>
<%@ Import Namespace="System.Web.Mvc" %>
<%@ Import Namespace="System.Web.Mvc.Html" %>
<%@ Import Namespace="Calvanex.Briefing.UI" %>

<asp:Content ContentPlaceHolderID="Briefing_Css" runat="server">
    <style type="text/css">
        #navigationForm { vertical-align: top; }

        #goToMainPageButton, #goToPrevPageButton {
            display: inline-block;
            margin: 20px 10px 20px 10px;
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
            return '<%= Url.Action("GetFile", new { id = Model.DocumentId }) %>';
        }
    </script>
</asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_Sidebar" runat="server">
    <% Html.Tab(true, Model.DocumentName, string.Empty, "javascript: void(0);"); %></asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_SidebarFooter" runat="server">
    <% if (Model.Logins.Count > 0)
       {
           using (Html.BeginForm("ConfirmDocument", "AuthUser", new { area = string.Empty, documentId = Model.DocumentId, sessionId = Model.SessionId }, FormMethod.Post))
           {
               Html.BriefingSubmit("С документом ознакомлен", new { @class = "sidebar-system-button" });
           }
           Html.CollapsibleSessionParticipants(Model.Logins);
       }
       else
       {
           Html.BriefingButton("С документом ознакомлен", "javascript: window.history.go(-1);", new { @class = "sidebar-system-button" });
       } %></asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_SidebarBottom" runat="server">
    <% if (Model.Logins.Count > 0)
       {
           using (Html.BeginForm("ConfirmDocument", "AuthUser", new { area = string.Empty, documentId = Model.DocumentId, sessionId = Model.SessionId }, FormMethod.Post))
           {
               Html.BriefingSubmit("С документом ознакомлен", new { @class = "sidebar-system-button" });
           }
           Html.CollapsibleSessionParticipants(Model.Logins);
       }
       else
       {
           Html.BriefingButton("С документом ознакомлен", "javascript: window.history.go(-1);", new { @class = "sidebar-system-button" });
       } %></asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_Content" runat="server">
</asp:Content>

<asp:Content ContentPlaceHolderID="Briefing_Panel" runat="server">
    <% using (Html.BeginForm("Index", "Splash", FormMethod.Post, new { id = "navigationForm" }))
       {
           Html.BriefingSubmit("На главную", new { id = "goToMainPageButton" });
       }
       Html.BriefingButton("Закончить просмотр", "javascript: window.history.go(-1);", new { id = "goToPrevPageButton" }); %></asp:Content>
