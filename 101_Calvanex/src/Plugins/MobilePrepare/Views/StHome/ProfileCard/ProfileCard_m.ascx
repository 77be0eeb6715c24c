<%@ Control Language="C#" AutoEventWireup="true" Inherits="Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Domain.Exam.NHibernate.Profiles.ProfileTableRowModel>" %>
<%@ Import Namespace="Calvanex.I18N" %>
<div class="calvanex-card margin-bottom-10" 
    data-card-profile-id="<%= Model.ProfileId %>" 
    data-open="false"
    exam-type="<%= Model.ExamType %>"
    data-preparation-exam-access="<%= Model.PreparationExamTestsAccess %>"
    data-profile-search-content="<%= Html.Encode(string.Format("{0} {1} {2}", Model.Profile, Model.NextDate, Model.DatePassed)) %>">
    <% if (Model.IsHaveProgress) { %>
    <div class="with-progress">
    <% } %>
    <div class="calvanex-card-row calvanex-card-header">
        <div class="row margin-bottom-15 mx-0">
            <div class="calvanex-card-cell col-9 px-0">
                <div class="calvanex-card-cell-title">
                    <span><%= Calvanex.Prepare.NextExamDate %></span>
                </div>
                <div class="calvanex-card-cell-subtitle" search-content-mark="">
                    <span><%= Model.NextDate %></span>
                </div>
            </div>
            <div class="calvanex-card-cell col-3 px-0">
                <div class="calvanex-card-icon calvanex-card-icon-arrow float-end"></div>
            </div>
        </div>

        <div class="calvanex-card-cell calvanex-card-cell-header-left margin-bottom-15">
            <div class="calvanex-card-cell-title">
                <span><%= Calvanex.Prepare.Profile %></span>
            </div>
            <div class="calvanex-card-cell-subtitle" search-content-mark="">
                <%= Html.Encode(Model.Profile) %>
                <% if (Model.ExamType == Calvanex.Domain.Exam.ProfileExamType.Unscheduled) { %>
                <div class="profile-unscheduled-tag">
                    <%= Calvanex.Prepare.Unscheduled %>
                </div>
                <% } %>
            </div>
            <span id="courses-count-label" class="calvanex-card-text-blue"><%= Model.CoursesCountLabel %></span>
        </div>

        <div class="calvanex-card-cell">
            <div class="calvanex-card-cell-title">
                <span><%= Calvanex.Prepare.PreviousExamDate %></span>
            </div>
            <div class="calvanex-card-cell-subtitle" search-content-mark="">
                <%= Model.DatePassed %>
            </div>
        </div>
    </div>

    <div class="calvanex-card-content collapse">
    </div>
    <% if (Model.IsHaveProgress) { %>
    </div>
    <% } %>
</div>
