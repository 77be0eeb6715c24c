<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<Calvanex.Prepare.ViewModels.TestOnCourseResultViewModel>" %>

<div class="sub-navbar-container">
    <ul class="sub-navbar-list px-8">
        <li class="sub-navbar-item previous-page-item">
            <a href="<%= Url.Action("Index", "StHome", new { materialId = Model.MaterialId }) %>" class="sub-navbar-link">
                <span class="previous-page-icon"></span>
                <%= Calvanex.I18N.Calvanex.Prepare.ToTheCourseSelection %>
            </a>
        </li>
        <li class="sub-navbar-item">
            <%: Html.ActionLink(Calvanex.I18N.Calvanex.Prepare.ShowThemes, "ShowThemes", new { controller = "Content", materialId = Model.MaterialId }, new { @class = "sub-navbar-link" }) %>                                        
        </li>
        <li class="sub-navbar-item sub-navbar-item-select">
            <a class="sub-navbar-link"
                href="#">
                <%= Calvanex.I18N.Calvanex.Prepare.ExpressTestOnCourse %>
            </a>
        </li>
        <% if (!Model.IsSubscriptionExpired && !Model.IsTraining && !Model.PreparationExamTestsAccess && Model.TicketsCount > 0) { %>
        <li class="sub-navbar-item">
            <%: Html.ActionLink(Calvanex.I18N.Calvanex.Prepare.ControlTestOnCourse, "Test", new { controller = "Examing", materialId = Model.MaterialId, profileId = Model.ProfileId }, new { @class = "sub-navbar-link" }) %>
        </li>
        <% } else { %>
        <li class="sub-navbar-item">
            <span class="calvanex-link-disable sub-navbar-link"><%= Calvanex.I18N.Calvanex.Prepare.ControlTestOnCourse %></span>
        </li>
        <% } %>
    </ul>
</div>
