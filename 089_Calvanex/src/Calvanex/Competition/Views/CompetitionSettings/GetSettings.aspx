<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/CompetitionAdmin.master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="Calvanex_Competition_Css" runat="server">
    <style>
        .hide-elements {
            display: none;
        }
    </style>
</asp:Content>

<asp:Content ContentPlaceHolderID="Calvanex_Competition_Content" runat="server">   
    <% Html.EnableClientValidation(); %><% using(Html.BeginForm("Save", "CompetitionSettings", FormMethod.Post, new
    {
        enctype = "multipart/form-data",
        id = "competitionForm",
        autocomplete = "off"
    }))
    { %><% Html.RenderAction("CompetitionSettingsForm"); %><% } %></asp:Content>
