/*
 * Builds the themes page of a course as a content page inside a master layout, writing markup
 * straight to the response instead of through parsed controls. FrameworkInitialize sets the master
 * file and registers one render method per placeholder. At render time those methods emit CSS,
 * scripts, the page title, the sub-navigation and the main content, all driven by one
 * ContentShowThemesViewModel. The content method also writes inline JavaScript whose values come
 * from the model. That script's openCourseQRCode function is called by the link that
 * SubNavbarTemplateUserControl writes. Desktop and mobile variants of each block are written side
 * by side, and the CSS media queries choose which of them is visible.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Collections.Generic;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;
using Calvanex.UI.Helpers;
using Calvanex.Domain.Exam;
using Calvanex.Helpers;
using PrepareResources = Calvanex.I18N.Calvanex.Prepare;
using PlatformSharedResources = Calvanex.I18N.PlatformShared;

namespace Calvanex.Prepare.Views.Content
{
    /// <summary>
    /// Content page typed to ContentShowThemesViewModel; the whole view is produced by the render
    /// delegates below, so every change to the markup happens in C# string writes.
    /// </summary>
    public class ShowThemesPage : CalvanexViewPage<ContentShowThemesViewModel>
    {
        /// <summary>
        /// Master layout whose content placeholders must carry the ids passed to AddContent; an id
        /// the master lacks cannot receive its content.
        /// </summary>
        private const string MasterPagePath = "/Views/Shared/SimpleLayoutPrepare.master";

        public ShowThemesPage()
        {
            // Sets the page's virtual path so that relative view lookups behave as if the .aspx
            // file itself were being served.
            AppRelativeVirtualPath = "~/Views/Content/ShowThemes.aspx";
        }

        /// <summary>
        /// Runs the base initialization first, then builds the control tree, then asks ASP.NET to
        /// validate request input; validation takes effect when the request collections are next
        /// read, which happens after this point.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Must run during FrameworkInitialize, because the master page file and the content
            // templates have to be set before the page's controls are created.
            BuildControlTree();
            Request.ValidateInput();
        }

        private void BuildControlTree()
        {
            // Assigning MasterPageFile after this initialization phase throws in ASP.NET, which is
            // why it sits in the control-tree build rather than in a render method.
            MasterPageFile = MasterPagePath;
            // Sets the thread culture early, so the resource strings read later in the render
            // methods resolve for the request's language.
            InitializeCulture();
            // Each placeholder id is paired with the method that fills it; the order here is only
            // the order of registration, and the master layout decides where each block actually
            // appears.
            AddContent("Calvanex_Css", RenderCss);
            AddContent("Calvanex_Js", RenderJs);
            AddContent("Calvanex_Head", RenderHead);
            AddContent("Calvanex_TopRight", RenderTopRight);
            AddContent("Calvanex_Content", RenderContent);
        }

        /// <summary>
        /// Turns a render method into a content template for one master-page placeholder, so no
        /// markup file is needed for that region.
        /// </summary>
        private void AddContent(string placeHolderId, RenderMethod render)
        {
            // The template builder runs for each container it instantiates and only attaches the
            // delegate, so the container's content is produced by calling render when the page
            // renders.
            AddContentTemplate(placeHolderId, new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(render)));
            // Appends a whitespace literal after each registration, matching the blank lines that
            // separate content blocks in markup.
            AddParsedSubObject(new LiteralControl("\n\n"));
        }

        /// <summary>
        /// Emits the stylesheet block: the page layout rules by default, then overrides for narrow
        /// devices and for narrow landscape screens.
        /// </summary>
        private void RenderCss(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // The three extension calls write nothing through output; whatever they produce is
            // rendered by Platform itself, before the inline style block below.
            Platform.RenderExtensions("/calvanex/prepare/css");
            Platform.RenderExtensions("/calvanex/piechart/css");
            Platform.RenderExtensions("/calvanex/subnavbar/css");
            // By default #main is absolutely positioned 140px from the top with its own vertical
            // scrolling, and .theme-container-m is hidden. At max-device-width 961px the rules
            // swap it, hiding .theme-container-d and showing .theme-container-m, and make #main
            // relative. Inside that block the second .clock-icon-green rule overrides
            // background-position with center because it comes later. The doubled quotes in this
            // verbatim string become plain quotes in the aria-expanded selector.
            output.Write(@"<style>
        html, body {
            height: 100%;
            width: 100%;
            margin: 0;
            padding: 0;
        }
        div.wrapper{
            height: 100%;
            display: flex;
            flex-flow: column;
            background-color: #fdfdfd;
        }
        #head{
            padding-left: 0;
        }
        #main{
            position: absolute;
            top: 140px;
            bottom: 0;
            width: 100%; 
            overflow-y: auto;
            padding-top: 0;
            padding-bottom: 20px;
        }

        #alternative-breadcrumb span {
            max-width: 44%;
        }

        .min-row-size {
            padding-bottom: 12px;
        }

        .theme-container-m {
            display: none;
        }

        [calvanexTooltip] {
            margin-left: 0;
        }

        @media only screen and (max-device-width: 961px) {
            html, body {
                min-width: auto;
            }

            .theme-container-d {
                display: none;
            }

            .theme-container-m {
                display: block;
                padding: 20px;
                min-width: auto;
            }

            #head {
	            height: auto;
            }

            #main {
                top: auto;
                position: relative;
                padding-bottom: 0;
            }

            #alternative-breadcrumb, .more-info {
                display: none;
            }

            #main .btn.calvanex-btn {
                width: 100%;
                margin: 0;
            }

            .button-container {
                width: auto;
                margin: 0;
                border-top: 1px solid #bdc6ce;
                padding-top: 30px;
                margin-top: 21px;
            }

            .calvanex-theme-title > .text {
                font-size: 15px;
                padding-left: 1rem;
                padding-right: 1rem;
                margin: 0;
                height: auto;
                white-space: normal;
                overflow: visible;
                font-weight: 500;
                color: #212529;
            }

            .calvanex-theme-title {
                display: block;
            }

            #main [calvanexTooltip] {
                display: none;
            }

            .block-title-border-bottom {
                border-top: none;
            }
            
            .sorted-by .form-title {
                display: none;
            }

            #themes-table > .row > .col {
                padding-left: 0;
            }

            #themes-table > .row {
                min-width: auto;
            }

            #themes-table .paging {
                display: none;
            }

            .sorted-by {
                padding-left: 0;
                margin-left: 0;
                height: auto;
            }

            .sorted-by .dropdown-item {
                padding-left: 7px;
            }

            .form-select-custom {
                padding-left: 6px;
                font-size: 15px;
            }

            .exam-preparation .body {
                padding: 0 !important;
            }

            .main-content-div {
                width: auto;
                height: auto;
            }

            .dropdown .text {
                font-size: 15px;
                color: #2D89DC;
                font-weight: 400;
            }

            .dropdown.show #dropdownMenuButton {
                font-weight: 500;
            }

            .theme-complexity {
                margin-top: 15px;
            }

            .theme-progress {
                margin-top: 25px;
            }

            .theme-progress .td-progress {
                width: 125px;
            }

            .theme-progress .progress {
                height: 20px;
            }

            .theme-progress .theme-progress-label {
                font-size: 15px;
                font-weight: 500;
                color: #212529;
                font-family: Roboto;
                font-stretch: normal;
                line-height: 1.36;
                letter-spacing: 0.11px;
                text-align: left;
            }

            #themes-table {
                padding: 6px 0;
            }

            #themes-table td {
                vertical-align: middle;
                font-size: 15px;
            }

            .theme-progress .progress .progress-wrap {
                width: 100%;
                height: 100%;
                border-radius: 50px;
                overflow: hidden;
            }
            
            .theme-progress .progress {
                width: 120px;
                height: 16px;
                border-radius: 50px;
                padding: 1px;
                border: 1px solid #bdc6ce;
                background-color: #ffffff;
            }

            .progress-bar {
                background-color: #00c853;
                height: 100%
            }

            .segment-back {
                border-radius: 3px;
            }

            .segment-back div:last-child div.separator {
                display: none;
            }

            .const-text {
                font-size: 13px;
                font-weight: 400;
                line-height: 18px;
                color: #919399;
            }

            .theme-number-value {
                font-size: 15px;
                line-height: 20px;
                color: #212529;
            }

            .theme-name {
                font-size: 17px;
            }

            .theme-test {
                font-size: 15px;
                font-weight: 400;
            }

            .theme-text {
                color: #212529;
                font-size: 15px;
            }

            .middle-side {
                margin-top: 15px;
            }

            .study-time {
                font-size: 13px;
                font-weight: 500;
            }

            .study-time-container {
                margin-top: 10px;
            }

            .clock-icon-green {
                background-position: -6px -3px;
                width: 24px;
                height: 24px;
            }

            body .calvanex-btn {
                font-weight: 400;
                border-radius: 4px;
            }

            .interactive-icon {
                width: 24px;
                height: 24px;
                background-repeat: no-repeat;
                padding-right: 19px;
                background-image: url(/Content/Images/presentation_type_icon_blue_mobile.svg);
            }

            .document-icon {
                width: 24px;
                height: 24px;
                background-repeat: no-repeat;
                padding-right: 19px;
                background-image: url(/Content/Images/documents_type_icon_blue_mobile.svg);
            }

            .questions-icon {
                width: 24px;
                height: 24px;
                background-repeat: no-repeat;
                padding-right: 19px;
                background-image: url(/Content/Images/questions_type_icon_blue_mobile.svg);
            }

            .content-info-text {
                color: #2D89DC;
                font-size: 13px;
                font-weight: 500;
            }

            .expand-btn {
                margin: 0;
                font-size: 15px;
                font-style: normal;
                font-weight: 400;
            }

            .module .collapse {
                max-height: 64px;
                height: auto;
            }

            .module .collapse.show {
                max-height: none;
            }

            .course-content {
                margin-top: 10px;
            }

            .mobile-show {
                display: block !important;
            }

            .mobile-paging-buttons {
                padding: 20px 0 0 0;
                gap: 20px;
            }

            .btn.calvanex-btn.back-page, 
            .btn.calvanex-btn.next-page {
                width: 100%;
                min-width: 130px;
            }

            div.bottom-indent {
                height: auto;
            }
            .row.px-5.py-3.btn-container {
                padding-top: 0 !important;
            }

            .row.px-5.py-3.btn-container > a {
                margin-top: 0;
            }

            .block.answer-list {
                padding-bottom: 5px;
            }

            .table .row.min-row-size {
                padding: 6px 10px 10px 10px;  
            }

            .row.min-row-size > div {
                width: 100%;
            }

            .body + .row.min-row-size {
                display: flex;
                width: auto;
                margin-right: 0px;
                margin-left: 0px;
                padding-right: 0px;
                padding-left: 0px;
                padding-top: 0px
            }

            .paging.paging-bottom.paging-right,
            .paging.paging-top.paging-right {
                display: none;
            }

            .clock-icon-green {
                width: 24px;
                height: 24px;
                background-position: center;
                background-image: url(/Content/Images/time-info-icon-green-mobile.svg);
            }

            .calvanex-dialog-alternative {
                width: auto !important;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar-close {
                background: url(/Content/Images/close_icon_gray.svg) no-repeat;
            }
            
            .qrcode-wrap img {
                min-width: 280px;
                width: auto;
            }

            .calvanex-dialog-alternative .calvanex-dialog-title {
                font-size: 20px;
                color: #212529;
            }

            .calvanex-card-cell .calvanex-card-cell-title {
                font-size: 13px;
                color: #919399;
            }

            .calvanex-card-cell .calvanex-card-cell-subtitle, .font-weight-bold {
                font-size: 15px;
                color: #212529;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar {
                margin-bottom: 15px;
            }

            .mobile-store {
                display: flex;
                align-items: center;
                flex-wrap: wrap;
                justify-content: center;
            }

            .calvanex-dialog-buttonpane button.calvanex-button-alternative {
                margin-right: 0;
                width: 100%
            }

            .sorted-by .form-select-custom {
                background-image: url(/Content/Images/droplist_closed_icon_enable_mobile.svg);
            }

            .sorted-by button[aria-expanded=""true""] {
                background-image: url(/Content/Images/droplist_opened_icon_enable_mobile.svg);
            }
        }
        @media only screen and (orientation: landscape) and (max-device-width: 961px) {
            .wrapper {
                position: absolute;
                top: 0;
                bottom: 0;
                overflow-y: auto;
            }

            #main {
                position: relative;
                overflow: visible;
            }

            div.wrapper {
                width: 100%;
            }
        }
    </style>
");
        }

        /// <summary>
        /// Fills the script placeholder; only the leading whitespace goes through output, and the
        /// prepare scripts come from the extension call.
        /// </summary>
        private void RenderJs(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/prepare/js");
        }

        /// <summary>
        /// Fills the head placeholder and, as a side effect of rendering, sets the page title from
        /// the localized Prepare resources.
        /// </summary>
        private void RenderHead(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Page.Title = PrepareResources.Title;
        }

        /// <summary>
        /// Writes both sub-navigation variants, desktop and "_m", one after the other; the CSS
        /// decides which is seen. The class at the end of this document declares the virtual path
        /// SubNavbarTemplate.ascx in this same folder.
        /// </summary>
        private void RenderTopRight(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Html.RenderPartial("SubNavbarTemplate", Model);
            Html.RenderPartial("SubNavbarTemplate_m", Model);
        }

        /// <summary>
        /// Main content: breadcrumb, course title with tooltip, theme info templates, the themes
        /// table, user settings and an optional dialog host. The method ends with inline script
        /// whose function names and element ids must match the templates and the sub-navigation
        /// links.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <div id=\"alternative-breadcrumb\" class=\"px-0\">\n        ");
            // Runs the ShowAlternativeBreadcrumb child action of the current controller with the
            // employee id and course name, and writes its HTML result inline.
            output.Write(Html.Action("ShowAlternativeBreadcrumb", new { employeeId = Model.ConcreteEmployeeId, courseName = Model.CourseFullName }));
            output.Write(@"
    </div>
    
    <div class=""container-fluid exam-preparation px-0"">
        <div class=""calvanex-theme-title row"">
          <div id=""theme-title"" class=""text col"">");
            // The course name is HTML-encoded here and again inside the tooltip's hidden content
            // span a few writes later.
            output.Write(Html.Encode(Model.CourseFullName));
            output.Write(@"</div>
          <div calvanexTooltip class=""col"">
              <table>
                  <tr>
                      <td>
                        <div class=""more-info"">
                            <table>
                                <tr>
                                    <td><div class=""more-info-icon""></div></td>
                                    <td>");
            output.Write(PrepareResources.ShowCourceName);
            output.Write(@"</td>
                                </tr>
                            </table>
                            <span class=""more-info-content"">");
            output.Write(Html.Encode(Model.CourseFullName));
            output.Write(@"</span>
                        </div>
                      </td>
                  </tr>
              </table>
          </div>
        </div>

        <div class=""block-title-border-bottom"">
            ");
            // Both the desktop and the "_m" info templates are rendered; the column TemplateIds
            // further down refer to templates by id.
            Html.RenderPartial("ThemeInfoTemplate");
            Html.RenderPartial("ThemeInfoTemplate_m");

            // The select URL gives the table helper its data endpoint, starting with sort field
            // "Name" ascending. TableData hands it the rows already loaded with the model. Each of
            // the two columns points at a client template, desktop or "-m". SortingFields maps the
            // sort option keys, number or name in each direction, to their localized labels.
            var tableOptions = new TableOptions
            {
                SelectUrl = Url.Action("GetThemesData", new
                {
                    materialBranchId = Model.MaterialBranchId,
                    profileId = Model.ProfileId,
                    sortField = "Name",
                    sortAsc = true,
                    profileExamType = Model.ProfileExamType
                }),
                PagingAllowAll = true,
                TableData = Model.TableData,
                Sorting = true,
                Columns = new[]
                {
                    new ColumnOptions("Theme", string.Empty, null, true, null) { TemplateId = "themeInfoTemplate" },
                    new ColumnOptions("Theme-m", string.Empty, null, true, null) { TemplateId = "themeInfoTemplate-m" }
                },
                AlternativeView = true,
                SortingFields = new Dictionary<string, string>
                {
                    { "NumberAsc", PrepareResources.ByThemeNumberAsc },
                    { "NumberDesc", PrepareResources.ByThemeNumberDesc },
                    { "NameAsc", PrepareResources.ByThemeNameAsc },
                    { "NameDesc", PrepareResources.ByThemeNameDesc }
                }
            };
            // Renders the table with element id themes-table, the id that the mobile CSS rules
            // target for its rows, cells and paging.
            Html.Table(tableOptions, new { id = "themes-table" });

            // The user settings partial is loaded by full path from the StHome folder and gets a
            // view model built from this page's employee id and additional properties map.
            Html.RenderPartial("~/Calvanex.Prepare/Views/StHome/PartialUserSettings.ascx", new UserFieldsViewModel
            {
                EmployeeId = Model.ConcreteEmployeeId,
                EmployeeAdditionalPropertiesMap = Model.EmployeeAdditionalPropertiesMap
            });
            output.Write("</div>\n    </div>\n\n");

            // The QR code dialog host element is written only when the plugin's mobile app tab is
            // active; openCourseQRCode and the dialog setup below look it up by this id.
            if (Plugin.ActivateMobileAppTab)
            {
                output.Write("<div id=\"course-qr-code-dialog\"></div>\n");
            }

            Platform.RenderExtensions("/calvanex/calvanex-tracking/js");
            // The heatmap script extension is rendered under the same AllowHeatmaps flag that
            // later guards the addDemoMouseMovementsHeatmap call.
            if (Model.AllowHeatmaps)
            {
                Platform.RenderExtensions("/calvanex/heatmap/js");
            }

            // templateLoaded runs for each rendered row template. It compares the text block's
            // scrollHeight with clientHeight plus 1px, which tolerates rounding; for example 90 >
            // 64 + 1 counts as overflow against the 64px max-height in the mobile CSS. Without
            // overflow the toggle is hidden. With overflow collapsedChangeState is called once,
            // which flips the shown state. The progress element's text, such as "45%", is stripped
            // to 45 and added as class p45.
            output.Write(@"<script type=""text/javascript"">
        this.templateLoaded = function (elements, data) {
            var collapsedButton = $(elements).find('.collapsed-theme-text');
            var textElement = $(elements).find('.collapse');

            var isTextOverflow = textElement[0].scrollHeight > textElement[0].clientHeight + 1;

            if (!isTextOverflow) {
                $(collapsedButton).hide();
            } else {
                collapsedChangeState(collapsedButton, textElement);
            }

            $(collapsedButton).click(function () {
                collapsedChangeState(collapsedButton, textElement);
            });

            var progressItem = $(elements).find('.c100');
            var percentageText = $(progressItem).find('span').text().replace('%', '');
            $(progressItem).addClass('p' + percentageText);
        };

        function collapsedChangeState(collapsedButton, textElement) {
            if ($(collapsedButton).find('#notCollapsed').is(':visible')) {
                $(collapsedButton).find('#isCollapsed').show();
                $(collapsedButton).find('#notCollapsed').hide();
                $(textElement).removeClass('show');
            } else {
                $(collapsedButton).find('#isCollapsed').hide();
                $(collapsedButton).find('#notCollapsed').show();
                $(textElement).addClass('show');
            }
        }

        function openCourseQRCode() {
            var $dialog = $(""#course-qr-code-dialog"");
            var url = '");
            // The ShowMobileApp URL is built on the server and written into a single-quoted
            // JavaScript string, which the dialog request is then posted to.
            output.Write(Url.Action("ShowMobileApp", new { controller = "Content" }));
            output.Write("';\n            var preparationExamTestsAccess = '");
            // A C# bool writes as "True" or "False", so the script lowercases the value and
            // compares it with 'true' to get a JavaScript boolean.
            output.Write(Model.PreparationExamTestsAccess);
            output.Write("'.toLowerCase() === 'true';\n            var data = {\n                employeeId: '");
            output.Write(Model.ConcreteEmployeeId);
            output.Write("',\n                materialId: '");
            output.Write(Model.MaterialBranchId);
            output.Write(@"',
                isReturnPartialView: true,
                preparationExamTestsAccess: preparationExamTestsAccess
            }
            $.post(url, data, function (response) {
                $dialog.html(response).promise().done(function () {
                    $dialog.olimpdialog('open');
                });
            });
        }

        ");
            // Emits the heatmap demo call with the localized hide and show labels and a trailing
            // argument of 1.
            if (Model.AllowHeatmaps)
            {
                output.Write("\n        addDemoMouseMovementsHeatmap('");
                output.Write(PrepareResources.HideHeatmap);
                output.Write("', '");
                output.Write(PrepareResources.ShowHeatmap);
                output.Write("', 1);\n        ");
            }
            // Everything written from here to the end runs inside a jQuery ready handler, once the
            // DOM exists.
            output.Write("\n\n        $(function () {\n            $(document).ready(function () {\n                ");
            // Tracking starts only when the model enables it. Its redirect target is the AuthUser
            // "User" action in the root area, with returnUrl set to the StHome Index URL.
            if (Model.EnableUserTracking)
            {
                output.Write(" \n                calvanexTracking.start({\n                    redirectUrlIfUnauthorized: \"");
                output.Write(Url.Action("User", "AuthUser", new { area = string.Empty, returnUrl = Url.Action("Index", "StHome") }));
                output.Write("\",\n                    mouseMovementIntervalSeconds: '");
                // The interval values are written inside quotes, so the tracking script receives
                // them as strings.
                output.Write(Model.MouseMovementIntervalSeconds);
                output.Write("',\n                    userActivityIntervalSeconds: '");
                output.Write(Model.UserActivityIntervalSeconds);
                output.Write("',\n                    buildUniqueSelectorsForSiblingElements: true,\n                    source: 1,\n                    nodeId: '");
                output.Write(Model.NodeId);
                output.Write("',\n                    clientId: '");
                output.Write(Model.ClientId);
                output.Write("',\n                    clientVersion: '");
                output.Write(Model.ClientVersion);
                output.Write("',\n                    payload: {\n                        url: window.location.href,\n                        employeeId: '");
                output.Write(Model.ConcreteEmployeeId);
                output.Write("',\n                        materialId: '");
                // CourseId is written as text inside quotes, while the course version on the next
                // write has no quotes and so becomes a bare JavaScript literal.
                output.Write(Model.CourseId.ToString());
                output.Write("',\n                        materialVersion: ");
                output.Write(Model.CourseVersion);
                output.Write(",\n                        materialName: '");
                // JavaScriptStringEncode escapes quotes, backslashes and control characters, so
                // the course name cannot end the single-quoted string early.
                output.Write(HttpUtility.JavaScriptStringEncode(Model.CourseFullName));
                output.Write("',\n                    }\n                });\n                ");
            }
            output.Write("\n            });\n\n            ");
            // Shows the #user-settings element only for users the model allows to view settings;
            // otherwise it keeps the d-none class.
            if (Model.ViewSettingsForUser)
            {
                output.Write("\n            $('#user-settings').removeClass('d-none');\n            ");
            }
            output.Write("\n\n            $.Calvanex.HeaderTooltip.ShowEmployeeName('");
            // The employee name is passed through AdminHelpers.ReplaceQuotesAndBackslashes before
            // it is placed inside the single-quoted argument.
            output.Write(AdminHelpers.ReplaceQuotesAndBackslashes(Model.EmployeeName));
            // The dialog is set up with autoOpen false, so it appears only when openCourseQRCode
            // loads its content and opens it. It is modal, fixed at 540px wide and neither
            // draggable nor resizable.
            output.Write(@"');

            $('#course-qr-code-dialog').olimpdialog({
                alternativeView: true,
                autoOpen: false,
                draggable: false,
                resizable: false,
                modal: true,
                width: 540,
                dialogClass: 'modal-top-50',
                title: '");
            output.Write(PrepareResources.UploadCourseMobileAppTitle);
            output.Write("',\n                buttons: {\n                    '");
            // The localized Close label becomes the key of the buttons object, and its handler
            // closes this same dialog.
            output.Write(PlatformSharedResources.Close);
            output.Write(@"': function () {
                        $(this).olimpdialog('close');
                    }
                }
            });
        });
    </script>
");
        }
    }

    /// <summary>
    /// Desktop sub-navigation for the themes page, rendered by the RenderTopRight calls with the
    /// same view model.
    /// </summary>
    public class SubNavbarTemplateUserControl : System.Web.Mvc.ViewUserControl<ContentShowThemesViewModel>
    {
        public SubNavbarTemplateUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Content/SubNavbarTemplate.ascx";
        }

        /// <summary>
        /// Replaces normal child-control rendering with RenderTree, so the whole control is written
        /// by that single method.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTree);
        }

        /// <summary>
        /// Writes a list with a back link, the current "themes" item and, depending on the model,
        /// the test links and the QR code link.
        /// </summary>
        private void RenderTree(HtmlTextWriter output, Control container)
        {
            output.Write("<div class=\"sub-navbar-container\">\n    <ul class=\"sub-navbar-list px-8\">\n        <li class=\"sub-navbar-item previous-page-item\">\n            <a href=\"");
            // The back link goes to the StHome Index action and carries materialBranchId, so the
            // course selection opens on the same branch.
            output.Write(Url.Action("Index", "StHome", new { materialBranchId = Model.MaterialBranchId }));
            output.Write("\" class=\"sub-navbar-link\">\n                <span class=\"previous-page-icon\"></span>\n                ");
            output.Write(PrepareResources.ToTheCourseSelection);
            // The current page's item uses href "#" and the -select class, so it works as a label
            // rather than as navigation.
            output.Write("\n            </a>\n        </li>\n        <li class=\"sub-navbar-item sub-navbar-item-select\">\n            <a class=\"sub-navbar-link\"\r\n                href=\"#\">\n                ");
            output.Write(PrepareResources.ShowThemes);
            output.Write("\n            </a>\n        </li>\n        ");

            // When PreparationExamTestsAccess is true, neither test item is written at all; when
            // it is false, each test item is written as an active link or as a disabled span.
            if (!Model.PreparationExamTestsAccess)
            {
                // Express test is linked only if the course has questions; otherwise the same
                // label is shown as a span with the calvanex-link-disable class.
                if (Model.CourseHasQuestions)
                {
                    output.Write("<li class=\"sub-navbar-item\">\n            ");
                    // Both test links go to the same "Test" action and differ only in testMode,
                    // ExpressTestOnCourse here and Examing below, each with the branch and profile
                    // ids.
                    output.Write(Html.ActionLink(PrepareResources.ExpressTestOnCourse, "Test",
                        new { testMode = "ExpressTestOnCourse", materialBranchId = Model.MaterialBranchId, profileId = Model.ProfileId },
                        new { @class = "sub-navbar-link" }));
                    output.Write("                                        \n                </li>            \n            ");
                }
                else
                {
                    output.Write("<li class=\"sub-navbar-item\">\n\t                <span class=\"calvanex-link-disable sub-navbar-link\">");
                    output.Write(PrepareResources.ExpressTestOnCourse);
                    output.Write("</span>\n\t            </li>\n            ");
                }

                // The control test depends on tickets, not on questions, so a course can show one
                // active test link and one disabled.
                if (Model.CourseHasTickets)
                {
                    output.Write("<li class=\"sub-navbar-item\">\n                    ");
                    output.Write(Html.ActionLink(PrepareResources.ControlTestOnCourse, "Test",
                        new { testMode = "Examing", materialBranchId = Model.MaterialBranchId, profileId = Model.ProfileId },
                        new { @class = "sub-navbar-link" }));
                    output.Write("\n                </li>\n            ");
                }
                else
                {
                    output.Write("<li class=\"sub-navbar-item\">\n\t                <span class=\"calvanex-link-disable sub-navbar-link\">");
                    output.Write(PrepareResources.ControlTestOnCourse);
                    output.Write("</span>\n\t            </li>\n            ");
                }
            }

            // The QR item calls openCourseQRCode, which exists only in the inline script written
            // by ShowThemesPage.RenderContent, so the item works only on that page.
            if (Model.IsQRcodeActive)
            {
                output.Write("<li class=\"sub-navbar-item\">\n            <a class=\"sub-navbar-link\" onclick='openCourseQRCode()'>");
                output.Write(PrepareResources.LoadCourseInMobileApp);
                output.Write("</a>\n        </li>\n        ");
            }
            // Closes the list and container opened by the first write; every branch above writes
            // complete li elements, which keeps the markup balanced.
            output.Write("</ul>\n</div>");
        }
    }
}
