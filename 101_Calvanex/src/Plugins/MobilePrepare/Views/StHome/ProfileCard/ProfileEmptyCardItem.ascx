<%@ Control Language="C#" AutoEventWireup="true" Inherits="System.Web.Mvc.ViewUserControl" %>
<%@ Import Namespace="Calvanex.I18N" %>

<div class="calvanex-empty-card-item"><%= Prepare.NoOneCourseIntoProfile %></div>
