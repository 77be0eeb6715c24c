<%@ Page Language="C#" MasterPageFile="/Views/Shared/Monitoring.master" Inherits="Calvanex.Core.Mvc.CalvanexViewPage" %>

<asp:Content ID="content" ContentPlaceHolderID="Calvanex_Monitoring_Content" runat="server">
	<% Html.RenderAction("Index", "ProtocolManager"); %></asp:Content>	
