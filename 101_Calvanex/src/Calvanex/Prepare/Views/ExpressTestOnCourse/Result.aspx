<%@ Page Language="C#" MasterPageFile="~/Views/Shared/SimpleLayoutPrepare.master" Inherits="Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Prepare.ViewModels.TestOnCourseResultViewModel>" %>
<%@ Import Namespace="Calvanex.Prepare.ViewModels" %>    
<asp:Content ID="Content1" ContentPlaceHolderID="Calvanex_Head" runat="server">
    <% Page.Title = Calvanex.I18N.Calvanex.Prepare.Title; %>
</asp:Content>

<asp:Content ContentPlaceHolderID="Calvanex_Js" runat="server">
    <% Platform.RenderExtensions("/calvanex/calvanex-tracking/js"); %>
    <% if (Model.AllowHeatmaps) { Platform.RenderExtensions("/calvanex/heatmap/js"); } %>
    <script type="text/javascript">
        $(function () { 
            $.Calvanex.HeaderTooltip.ShowEmployeeName('<%= Calvanex.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.EmployeeFullName) %>');
        });

        <% if (Model.AllowHeatmaps) { %>
            addDemoMouseMovementsHeatmap('<%= Calvanex.I18N.Calvanex.Prepare.HideHeatmap %>', '<%= Calvanex.I18N.Calvanex.Prepare.ShowHeatmap %>', 5);
        <% } %>
        <% if (Model.EnableUserTracking) { %> 
            $(document).ready(function () {
                calvanexTracking.start({
                    redirectUrlIfUnauthorized: "<%= Url.Action("User", "AuthUser", new { area = string.Empty, redirectUrl = Url.Action("Index", "StHome") }) %>",
                    mouseMovementIntervalSeconds: '<%= Model.MouseMovementIntervalSeconds %>',
                    userActivityIntervalSeconds: '<%= Model.UserActivityIntervalSeconds %>',
                    buildUniqueSelectorsForSiblingElements: true,
                    source: 5,
                    nodeId: '<%= Model.NodeId %>',
                    clientId: '<%= Model.ClientId %>',
                    clientVersion: '<%= Model.ClientVersion %>',
                    payload: {
                        url: window.location.href,
                        employeeId: '<%= Model.EmployeeId %>',
                        materialId: '<%= Model.MaterialUniqueId.ToString() %>',
                        materialVersion: <%= Model.MaterialVersion %>,
                        materialName: '<%= System.Web.HttpUtility.JavaScriptStringEncode(Model.MaterialFullName) %>',
                        attemptId: '<%= Model.AttemptId %>',
                        attemptType: <%= Model.AttemptType %>
                    }
                });
            });
        <% } %>
    </script>
</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="Calvanex_Css" runat="server">
    <% Platform.RenderExtensions("/calvanex/piechart/css"); %>
    <% Platform.RenderExtensions("/calvanex/subnavbar/css"); %>

    <style>
        form { display: inline; }
        .calvanex-button-text { font-family: Roboto, Sans-serif !important; }
    </style>
</asp:Content>
<asp:Content ContentPlaceHolderID="Calvanex_TopRight" runat="server">
    <% Html.RenderPartial("SubNavbarTemplate", Model); %>
    <% Html.RenderPartial("SubNavbarTemplate_m", Model); %>
</asp:Content>


<asp:Content ContentPlaceHolderID="Calvanex_Content" runat="server">
    <div id="alternative-breadcrumb" class="px-0">
        <%: Html.Action("ShowAlternativeBreadcrumb", new { employeeId = Model.EmployeeId, materialName = Model.MaterialName, materialId = Model.MaterialId, profileId = Model.ProfileId }) %>
    </div>
    <% Html.RenderPartial("AnswerTemplate", (true, false)); %>
    <% Html.RenderPartial("AnswerTemplate_m", (true, false)); %>
    <div class="header">
        <div class="breadcrumb-wrapper">
        </div>
        <div class="course-content-container">
            <div class="course-content">
                <div class="row">
                    <div class="col-12 align-self-center pe-0">                            
                        <div>
                            <table>
                                <tr>
                                    <td><div class="course-name"><%= Model.ResultHeaderText %></div></td>
                                    <td>
                                        <div class="more-info">
                                            <table>
                                                <tr>
                                                    <td><div class="more-info-icon"></div></td>
                                                    <td class="more-info-text"><%= Calvanex.I18N.Calvanex.Prepare.ShowCourceName %></td>
                                                </tr>
                                            </table>
                                            <span class="more-info-content"><%: Model.MaterialName %></span>
                                        </div>                                           
                                    </td>
                                </tr>
                            </table>
                        </div>
                    </div>
                </div>
            </div>
            <div class="button-container-result">
                <table>
                    <tr>
                        <td>
                            <a class="nounderline" href="<%= Url.Action("Test",  new { controller = "ExpressTestOnCourse", employeeId = Model.EmployeeId, materialId = Model.MaterialId, profileId = Model.ProfileId }) %>">
                                <table>
                                    <tr>
                                        <td class="td-repeat-icon"><div class="repeat-icon"></div></td>
                                        <td class="repeat-text"><%= Calvanex.I18N.Calvanex.Prepare.RepeatTest %></td>
                                    </tr>
                                </table>
                            </a>
                        </td>                            
                        <td><a href="<%= Url.Action("ShowThemes", "Content", new { materialId = Model.MaterialId }) %>" class="nounderline btn calvanex-btn"><%= Calvanex.I18N.Calvanex.Prepare.ContinueLearning %></a></td>
                    </tr>
                </table>
            </div>
        </div>
    </div>
    <hr>
    <div class="block px-9">
        <div id="result-table" class="themes-container">
            <div class="container-fluid" data-bind="template: { name: 'groupTemplate', foreach: themes }">                
            </div>
        </div>
    </div>
    <div class="button-container-footer d-flex flex-row-reverse px-9">
    <table>
        <tr>
            <td>
                <a class="nounderline" href="<%= Url.Action("Test", new { controller = "ExpressTestOnCourse", materialId = Model.MaterialId, profileId = Model.ProfileId }) %>">
                    <table>
                        <tr>
                            <td class="td-repeat-icon"><div class="repeat-icon"></div></td>
                            <td class="repeat-text"><%= Calvanex.I18N.Calvanex.Prepare.RepeatTest %></td>
                        </tr>
                    </table>
                </a>
            </td>                            
            <td><a href="<%= Url.Action("ShowThemes", "Content", new { materialId = Model.MaterialId }) %>" class="nounderline btn calvanex-btn"><%= Calvanex.I18N.Calvanex.Prepare.ContinueLearning %></a></td>
        </tr>
    </table>
    </div>
    <div class="bottom-indent"></div>
    <script type="text/javascript">
        $(function () {

            var json = <%= Model.TableData %>;

            var mapping = {
                'themes': {
                    create: function (options) {
                        return new ThemeModel(options.data);
                    }
                }
            };

            var ThemeModel = function (data) {
                this.fullInfoShown = ko.observable(false);
                this.ThemeNumber = "<%= Calvanex.I18N.Calvanex.Prepare.Topic %> " + data.Number;
                this.TotalAnswersPercentText = data.TotalAnswersPercent + "%";
                this.RightAnswersPercentText = data.RightAnswersPercent + "%";
                this.WrongAnswersPercentText = (100 - data.RightAnswersPercent) + "%";

                this.RightAnswersPieChart = (data.TotalAnswersPercent * data.RightAnswersPercent / 100) + "%";

                this.QuestionCountTotalAnswerText = '<%= Calvanex.I18N.Calvanex.Prepare.QuestionCountCompleted %>'.replace('{0}', this.TotalAnswersPercentText);
                this.QuestionCountRightAnswerText = '<%= Calvanex.I18N.Calvanex.Prepare.QuestionCountRightAnswer %>'.replace('{0}', this.RightAnswersPercentText);
                this.QuestionCountWrongAnswerText = '<%= Calvanex.I18N.Calvanex.Prepare.QuestionCountWrongAnswer %>'.replace('{0}', this.WrongAnswersPercentText);
                this['OnCardClick'] = function () {
                    this.fullInfoShown(!this.fullInfoShown());
                }
                this['iconClass'] = ko.computed(function () {
                    return this.fullInfoShown() ? 'close-card-icon' : 'open-card-icon';
                }, this);
                ko.mapping.fromJS(data, {}, this);
            };

            var viewModel = ko.mapping.fromJS(json, mapping);

            ko.applyBindings(viewModel, $('#result-table')[0]);
        });
    </script>
    <script id="groupTemplate" type="text/html">
        <div class="theme-container row" data-bind="css: { 'opened-theme': fullInfoShown }, click: OnCardClick">
            <div class="left-side-1 col-1 align-self-center">
                <div class="theme-number-container h-33">
                    <div class="const-text"><%= Calvanex.I18N.Calvanex.Prepare.ThemeNumber %></div>
                    <div class="theme-number-value" data-bind="text: ThemeNumber"></div>
                </div>
            </div>
            <div class="left-side-2 col-1 align-self-center">
                <div class="pie-chart" data-bind="
                    style: { 
                        '--correct-percent': RightAnswersPieChart, 
                        '--correct-wrong-percent': TotalAnswersPercentText 
                    }">
                    <span class="pie-chart__label" data-bind="text: TotalAnswersPercentText"></span>
                    <div class="pie-chart__tooltip">
                        <span data-bind="text: QuestionCountTotalAnswerText"></span>
                        <span data-bind="text: QuestionCountRightAnswerText"></span>
                        <span data-bind="text: QuestionCountWrongAnswerText"></span>
                    </div>
                </div>
            </div>
            <div class="left-side-3 col-1 align-self-center">
                <div data-bind="attr: { 'class': iconClass }" class="open-card-icon"></div>
            </div>
            <div class="middle-side col align-self-center">
                <div class="calvanex-progres-header const-text pe-1"><%= Calvanex.I18N.Calvanex.Prepare.PercentOfCorrectAnswers %></div>
                <div class="calvanex-progress justify-content pt-1">
                    <div class="progress">
                        <div class="progress-wrap">
                            <div class="progress-bar" data-bind="style: { width: RightAnswersPercent() < 100 ? RightAnswersPercent : '100%' }"></div>
                        </div>
                    </div>
                    <div class="calvanex-progress-label">
                        <span data-bind="text:  RightAnswersPercentText"></span>
                    </div>
                </div>
                <div class="middle-header">
                    <div class="const-text d-inline-block pe-1"><%= Calvanex.I18N.Calvanex.Prepare.ThemeName %></div>
                    <div class="theme-name" data-bind="text: ShortName"></div>
                </div>
            </div>
            <div class="right-side col-1">
                <div data-bind="attr: { 'class': iconClass }"></div>
            </div>
        </div>
        <!-- ko if: fullInfoShown -->
            <div id="answerTemplate" class="grouped-row answerTemplate" data-bind="template: { name: 'answerTemplate', foreach: Answers }"></div>
            <div id="answerTemplate-m" class="grouped-row answerTemplate-m"" data-bind="template: { name: 'answerTemplate-m', foreach: Answers }"></div>
        <!-- /ko  -->
    </script>
    <style>

        .block{
            border: none;
        }

        .px-9{
            padding-left: 9rem;
            padding-right: 9rem;
        }

        html, body {
            height: 100%;
            width: 100%;
            margin: 0;
        }

        body {
            min-width: 1280px;
            padding: 0!important;
        }

        div.wrapper{
            height: 100%;
            display: flex;
            flex-flow: column;
        }

        .main-div{
            position: absolute;
            top: 140px;
            bottom: 0;
            width: 100%; 
            overflow-y: auto;
            background-color: #fdfdfd;
        }

        .more-info:hover span.more-info-content{            
            padding: 7px 14px 7px 15px;
            border-radius: 6px;
            box-shadow: 0 2px 6px 0 rgba(0, 0, 0, 0.16);
            border: solid 1px #f5f5f5;
            background-color: #fff;
            display: block;
            z-index: 100;
            position: absolute;
            font-family: Roboto;
            font-size: 11px;
            font-weight: normal;
            font-stretch: normal;
            font-style: italic;
            line-height: 1.36;
            letter-spacing: 0.11px;
            text-align: left;
            background-color: #fff;
            color: #455a64;
            width: 400px;
            top: -3rem;            
        }

        .row.background{
            padding-left: 58px!important;
        }

        .result.answer.multiple-answer .row {
            display: contents;
        }

        #head {
            padding-left: 0!important;
        }

        div.course-content {
            padding-top: 0;
        }

        hr {
            margin-top: 12px;
            margin-bottom: 27px;
            border-top: solid 1px #37474f;
        }

        #main {
            padding-top: 0;
        }

        .left-side-3,
        .answerTemplate-m,
        .calvanex-progress,
        .calvanex-progres-header,
        .more-info-content {
            display: none;
        }

        @media only screen and (max-device-width: 961px) {
            html, body {
                min-width: 321px;
            }

            #head {
	            height: auto;
            }

            #main {
                top: auto;
                position: relative;
            }

            hr,
            .more-info,
            .right-side,
            .left-side-2,
            .bottom-indent,
            .answerTemplate,
            #alternative-breadcrumb {
                display: none;
            }

            .course-content table tbody tr td {
                display: block;
                width: 100%;
            }

            .button-container-result table:first-of-type td,
            .button-container-footer table:first-of-type td {
                display: block;
            }

            .course-name {
                padding-right: 1px;
                padding-left: 1px;
                font-size: 15px;
                color: #212529;
            }

            .repeat-text {
                font-size: 15px;
            }

            .block {
                padding: 0;
            }

            #result-table + div {
                padding-right: 0;
                padding-left: 0;
            }

            .course-content table tbody tr td div {
                white-space: break-spaces;
                font-weight: 500;
            }

            .header .course-content-container,
            .answerTemplate-m {
                display: block;
            }

            .block.px-9,
            .button-container-footer.px-9 {
                padding-left: 0 !important;
                padding-right: 0 !important;
            }

            .button-container-footer {
                margin-top: -1px;
                padding-bottom: 20px;
            }

            .answer-container {
                min-width: 0 !important;
            }

            .theme-container {
                height: auto;
                max-height: fit-content;
                padding: 20px 5px;
                border-radius: 8px;
                box-shadow: 0px 6px 12px 0px rgba(0, 0, 0, 0.08);
                margin-top: 20px;
            }

            .left-side-1 {
                flex: 0 0 50%;
                max-width: 25%;
            }

            .left-side-3 {
                display: block;
                max-width: 25%;
                margin-left: auto;
            }

            .middle-side {
                flex: 0 0 100%;
                max-width: 100%;
                order: 3;
                padding-top: 15px;
            }

            .open-card-icon {
                width: 24px;
                height: 24px;
                background-image: url(/Content/Images/open_card_icon_24.svg);
            }

            .close-card-icon {
                width: 24px;
                height: 24px;
                background-image: url(/Content/Images/close_card_icon_24.svg);
            }

            .main-content-div {
	            width: auto;
            }

            .nounderline tr,
            .calvanex-progress {
                display: flex;
            }

            .calvanex-progres-header {
                display: inline-block
            }

            .nounderline td {
                align-self: center;
            }

            .answerTemplate-m .answer-container {
                margin-left: -15px;
                margin-right: -15px;
            }

            .answerTemplate-m .background {
                padding: 15px 20px;
                background-color: #fdfdfd;
                border-radius: 8px;
                box-shadow: 0px 6px 12px 0px rgba(0, 0, 0, 0.08);
            }

            .answerTemplate-m .question,
            .const-text,
            .answerTemplate-m .field-title,
            .answerTemplate-m .result,
            .answerTemplate-m .answer-content {
                padding-top: 0;
                font-size: 13px;
            }

            .answerTemplate-m .result {
                font-weight: 400;
            }

            .answerTemplate-m .result.answer {
                padding-top: 4px;
            }

            .answerTemplate-m .answer-title,
            .answerTemplate-m .field-title,
            .const-text {
                color: #919399;
                font-weight: 400;
                font-style: normal;
            }

            .answerTemplate-m .question-number,
            .answerTemplate-m .question-result {
                display: flex;
                align-items: center;
                gap: 10px;
                padding-bottom: 15px;
            }

            .answerTemplate-m .answer-title {
                font-size: 13px;
            }            
            
            .answerTemplate-m .question-number {
                padding-bottom: 15px;
            }

            .answerTemplate-m .field-title {
                white-space: nowrap;
            }

            .answerTemplate-m .question-text {
                padding-bottom: 4px;
            }

            .opened-theme {
                border-radius: 8px 8px 0px 0px;
                box-shadow: 0px 0px 12px 0px rgba(0, 0, 0, 0.08);
            }

            .answerTemplate-m > div .background {
                border-radius: 0;
                box-shadow: 0px 12px 12px 0px rgba(0, 0, 0, 0.08);
            }

            .answerTemplate-m > div:last-child .background {
                border-radius: 0px 0px 8px 8px;
            }

            .themes-container {
                gap: 20px;
                display: flex;
                flex-direction: column;
            }

            .theme-number-value {
                font-size: 15px;
                color: #212529;
            }

            .theme-name,
            .answerTemplate-m .question div {
                font-size: 17px;
                color: #212529;
            }

            .answerTemplate-m .question-image img {
                width: calc(100vw - 72px) !important;
                padding: 10px 0;
            }

            .answerTemplate-m .answer-content img {
                width: 100%;
                height: auto;
            }

            .answerTemplate-m .sorted-answer li > div {
	            padding-left: 27px;
            }

            .answerTemplate-m .answer-content ul {
	            padding-left: 10px;
            }
            

            .answerTemplate-m .sorted-answer li::before,
            .answerTemplate-m .question {
	            color: #212529;
            }

            .answerTemplate-m .matched-answer {
                padding: 5px;
            }

            .answerTemplate-m .answer-container .background .col-2.ps-0 {
                max-width: none;
                padding-right: 0;
            }

            .answerTemplate-m .answer-container .background .col-9.pe-4 {
                padding-right: 0 !important;
            }

            .answerTemplate-m .matched-answer table {
                table-layout: fixed;
            }

            .answerTemplate-m .matched-answer table td {
                background-image: none;
            }

            .answerTemplate-m .matched-answer td:last-child>div {
                margin-left: 30px;
                word-break: break-all;
            }

            .answerTemplate-m .matched-answer td:first-child > div {
	            margin-right: 0;
            }

            .button-container-result {
	            display: flex;
                width: auto;
            }

            .button-container-result .btn.calvanex-btn,
            .button-container-footer .btn.calvanex-btn,
            .button-container-result table,
            .button-container-footer table {
                width: 100%;
            }

            .calvanex-progress {
                padding-bottom: 15px;
                align-items: center;
            }

            .calvanex-progress .progress {
                width: 120px;
                height: 14px;
            }

            .calvanex-progress .calvanex-progress-label {
                font-size: 15px;
                font-weight: 500;
                color: #212529;
                font-family: Roboto;
                font-stretch: normal;
                line-height: 1.36;
                letter-spacing: 0.11px;
                text-align: left;
            }
        }

        @media only screen and (orientation: landscape) and (max-device-width: 961px) {
            div.wrapper {
                height: 100%;
                display: block;
                overflow-y: auto;
            }
        }

    </style>
</asp:Content>
