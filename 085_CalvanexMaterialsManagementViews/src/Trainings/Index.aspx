<%@ Page Language="C#" MasterPageFile="/Views/Shared/MaterialsManagement.master" Inherits="Calvanex.MaterialsManagement.Views.Trainings.IndexPage" %>
<asp:Content ContentPlaceHolderID="Calvanex_MaterialsManagement_Content" runat="server">

    <% Html.RenderPartial("MaterialsManagementPage", Model); %>
</asp:Content>
