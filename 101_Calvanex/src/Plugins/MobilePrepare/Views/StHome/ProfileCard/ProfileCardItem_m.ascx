<%@ Control Language="C#" AutoEventWireup="true" Inherits="Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Prepare.ViewModels.StHome.ProfileCard.ProfileCardItemViewModel>" %>
<%@ Import Namespace="Calvanex.I18N" %>
<%@ Import Namespace="JALNOTIX.Core.Properties" %>

<div class="calvanex-card-divider"></div>
<div class="calvanex-card-item">
    <div class="calvanex-card-block-left calvanex-card-direction-vertical">
        <div class="calvanex-card-cell">
            <div class="calvanex-card-row">
                <div class="calvanex-card-cell margin-bottom-20">
                    <div class="row row-branch-name-m mx-0">
                        <% if(Model.Icon != null) { %>
                        <div class="calvanex-icon-big" style="background-image: url('<%= Model.Icon %>')"></div>
                        <% } else { %>
                        <div class="<%= Model.ImageClassName %>"></div>
                        <% } %>
                        <div class="ps-3">
                            <div class="exam-area-value two-line-field-text"><%= Html.Encode(Model.BranchName) %></div>
                        </div>
                    </div>
                </div>

                <div class="row mx-0 margin-bottom-15">
                    <div class="calvanex-card-cell">
                        <div class="calvanex-card-cell-title">
                            <span><%= Calvanex.Prepare.ExamAreas %></span>
                        </div>
                        <div class="calvanex-card-cell-subtitle">
                            <%= Html.Encode(Model.ExamAreaCode) %>
                        </div>
                    </div>
                    <div class="calvanex-card-cell" style="margin-left: auto;">
                        <div class="calvanex-card-cell-title">
                            <span><%= Calvanex.Prepare.CourseCode %></span>
                        </div>
                        <div class="calvanex-card-cell-subtitle">
                            <%= Html.Encode(Model.CourseCode) %>
                        </div>
                    </div>
                </div>

                <div class="row mx-0 margin-bottom-15">
                    <div class="calvanex-card-cell">
                        <div class="calvanex-card-cell-title">
                            <span><%= Calvanex.Prepare.PreliminaryExam %></span>
                        </div>
                        <div class="calvanex-card-cell-subtitle">
                            <%= Model.IsPreliminaryExam %>
                        </div>
                    </div>
                    <div class="calvanex-card-cell" style="margin-left: auto;">
                        <div class="calvanex-card-cell-title">
                            <span><%= Calvanex.Prepare.Exam %></span>
                        </div>
                        <div class="calvanex-card-cell-subtitle">
                            <%= Model.ExamAccess %>
                        </div>
                    </div>
                </div>

                <div class="calvanex-card-cell margin-bottom-15">
                    <div class="calvanex-card-cell-title">
                        <span><%= Calvanex.Prepare.Progress %></span>
                    </div>
                    <% if (Model.IsHaveProgress) { %>
                    <div class="calvanex-progress">
                        <div class="progress">
                            <div class="progress-wrap">
                                <div class="progress-bar" style="width: <%= Model.Progress %>%;"></div>
                            </div>
                        </div>
                        <div class="calvanex-progress-label">
                            <span><%= Model.Progress %>%</span>
                        </div>
                    </div>
                    <% } else { %>
                    <div class="calvanex-card-cell-subtitle">
                        <%= "&mdash;" %>
                    </div>
                    <% } %>
                </div>

                <div class="calvanex-card-cell margin-bottom-15">
                    <div class="calvanex-card-cell-title">
                        <span><%= Calvanex.Prepare.CourseName %></span>
                    </div>
                    <div class="calvanex-card-cell-subtitle text-name">
                        <%= Html.Encode(Model.CourseName) %>
                    </div>
                </div>

                <% if ((!Model.IsTrainig && !Model.PreparationExamTestsAccess && (Model.QuestionsCount > 0 || Model.TicketsCount > 0)) || Plugin.ActivateMobileAppTab) { %>
                <div class="row mx-0 margin-bottom-15 row-nowrap">
                    <% if (!Model.IsSubscriptionExpired && !Model.IsTrainig && !Model.PreparationExamTestsAccess && Model.QuestionsCount > 0 && !Model.IsQuestionnaire) { %>
                    <div class="calvanex-card-icon-small calvanex-card-icon-express-test-m"></div>
                    <%= Html.ActionLink(Prepare.TestingKnowledgeOfCourse, "Test", new { action = "ExpressTestOnCourse", materialId = Model.MaterialId, profileId = Model.ProfileId }, new { @class = "calvanex-link" })%>
                    <% } else { %>
                    <div class="calvanex-card-icon-small calvanex-card-icon-express-test-gray-m"></div>
                    <span class="calvanex-link-disable"><%= Prepare.TestingKnowledgeOfCourse %></span>
                    <% } %>
                </div>
                <div class="row mx-0 margin-bottom-15 row-nowrap">
                    <% if (!Model.IsSubscriptionExpired && !Model.IsTrainig && !Model.PreparationExamTestsAccess && Model.TicketsCount > 0 && !Model.IsQuestionnaire) { %>
                    <div class="calvanex-card-icon-small calvanex-card-icon-test-exam-m"></div>
                    <%= Html.ActionLink(Prepare.MockExamForCourse, "Test", new { action = "Examing", materialId = Model.MaterialId, profileId = Model.ProfileId }, new { @class = "calvanex-link" })%>
                    <% } else { %>
                    <div class="calvanex-card-icon-small calvanex-card-icon-test-exam-gray-m"></div>
                    <span class="calvanex-link-disable"><%= Prepare.MockExamForCourse %></span>
                    <% } %>
                </div>
                <% } %>
                <% if(Plugin.ActivateMobileAppTab) { %>
                <div class="row mx-0 margin-bottom-20 row-nowrap">
                	<% if (!Model.IsSubscriptionExpired) { %>
                    <div class="calvanex-card-icon calvanex-card-icon-small calvanex-card-icon-inline calvanex-card-icon-app-download"></div>
                    <span class="calvanex-link upload-course-mobile-app" data-material-id="<%=Model.MaterialId%>"><%= Prepare.UploadCourseMobileApp %></span>
                    <% } else { %>
                    <div class="calvanex-card-icon calvanex-card-icon-small calvanex-card-icon-inline calvanex-card-icon-app-download-disabled"></div>
                    <span class="calvanex-link-disable"><%= Prepare.UploadCourseMobileApp %></span>
                    <% } %>
                </div>
                <% } %>
                <div class="calvanex-card-block-right calvanex-card-cell calvanex-card-cell-center">
                    <% if (Model.IsSubscriptionExpired) { %>
                        <a class="btn calvanex-btn disabled">
                            <i class="icon-lock-btn"></i>
                            <%= Prepare.StartLearning %>
                        </a>
                    <% } else { %>
                        <%= Html.ActionLink(Prepare.StartLearning, "ShowThemes", new { controller = "Content", materialId = Model.MaterialId, profileId = Model.ProfileId, profileExamType = Model.ProfileExamType }, new { @class = "" })%>
                    <% } %>
                    <% if (Settings.Default.EnableUserTracking) { %>
                        <% if (Model.StudyTime.HasValue) { %>
                        <div class="study-time-div">
		                    <div class="study-time-container">
			                    <div class="clock-icon-green"></div>
			                    <span class="study-time"><%= Model.StudyTimeAsString %></span>
		                    </div>
                        </div>
                        <% } %>
                    <% } %>
                </div>
            </div>
        </div>
    </div>
</div>
