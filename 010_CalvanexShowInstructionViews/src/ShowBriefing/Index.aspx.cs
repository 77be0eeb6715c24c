/*
 * Builds a briefing-viewing page on a shared master page by registering seven render delegates
 * against the master's named placeholders during FrameworkInitialize. Each delegate writes fixed
 * HTML, CSS or script fragments mixed with model values and MVC helper output. The script fragment
 * is stitched from three constants around the session id and the encoded briefing name. At run
 * time it moves the heading list between a sidebar widget and a full-screen modal, depending on
 * whether the mobile sidebar element is visible. Two sidebar regions each open a POST form to the
 * Exam controller, whose action depends on the logins and the webcam flag.
 */
namespace Calvanex.ShowInstruction.Views.ShowBriefing
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Calvanex.Briefing.Domain.NotPersisted;
    using Calvanex.Briefing.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.ShowInstruction.ViewModels;

    /// <summary>
    /// Page class built in code rather than markup; all output comes from the delegates registered
    /// in FrameworkInitialize, and every delegate reads Model, so the view model must be set before
    /// rendering.
    /// </summary>
    public class IndexPage : CalvanexViewPage<ShowBriefingViewModel>
    {
        /// <summary>
        /// Absolute path assigned to MasterPageFile; its ContentPlaceHolder ids must match the
        /// names passed to AddContent.
        /// </summary>
        private const string MasterPage = "/Views/Shared/ShowInstruction.master";
        /// <summary>
        /// Used as the link target of back buttons, so they step one entry back in browser history
        /// instead of requesting a server URL.
        /// </summary>
        private const string GoBackScript = "javascript: window.history.go(-1);";
        /// <summary>
        /// Shared by every back button in the two sidebar forms so they style identically.
        /// </summary>
        private const string BackButtonClass = "sidebar-system-button margin-top-middle show-briefing-btn";

        /// <summary>
        /// Hides the content footer on every width; the rest applies only below 992px. There it
        /// turns the layout into flex columns, hides the pager and column header, and parks hidden
        /// briefing content off-screen. It also styles the full-screen modal the script fills, and
        /// sets thin scrollbars one way when WebKit scrollbar selectors are supported and another
        /// way when they are not.
        /// </summary>
        private const string Styles = @"
    <style>
        .content-footer {
            display: none;
        }

        @media only screen and (max-width: 991px) {

            #mobile-sidebar {
                display: block;
                margin: 0;
                min-height: 128px;
            }

            body, html {
                min-width: auto;
                overflow: hidden;
                height: 100%;
            }

            img {
                max-width: 83vw !important;
                height: auto !important;
            }

            #sidebar .sidebar-table-footer-group,
            .content-footer,
            .panel {
                display: none;
            }

            #content {
                margin: 0;
                padding: 20px 10px !important;
                height: 100%;
                min-height: inherit;
            }

            .global-container {
                margin: 0px 16px;
                padding: 10px 0;
            }

            .briefing-button {
                padding: 7px;
            }

            .global-container,
            #briefing-content-container {
                display: flex;
                flex-direction: column;
                height: 100%;
            }

            #briefing-content-container {
                gap: 10px;
                margin: 0;
            }

            #briefing-content-container::before, #briefing-content-container::after {
                content: none;
            }

            #briefing-content {
                flex: 1;
                overflow: auto;
                border-radius: 11px;
            }

            #heading ul li div {
                min-height: 49px;
                font-size: 12px;
            }

            #heading > ul {
                border-top-right-radius: 11px;
                border-bottom-right-radius: 11px;
            }

            .sidebar-table-row .sidebar-footer form {
                margin-right: 0;
            }

            .sidebar-footer form .briefing-button {
                height: 59px;
            }

            #sidebar {
                margin-left: 0;
                display: block!important;
            }

            #heading {
                margin: 0;
                max-height: 370px;
            }

            #heading > div:first-child {
                height: 294px !important;
            }

            #sidebar .pager .pager-button-up, 
            #sidebar .pager .pager-button-down {
                height: 38px;
            }

            .sidebar-footer .briefing-button-main {
                background: linear-gradient(to bottom, #e5eef5 0%, #dae5ee 50%, #f0f4f5 100%);
            }
            .sidebar-footer .briefing-button-text {
                color: #343233;
            }

            #sidebar .sidebar-footer {
                 padding: 0; 
            }

            #sidebar-container {
                position: unset;
                flex-grow: 1;
                display: flex;
            }

            #sidebar .sidebar-table-row-group, 
            #sidebar .sidebar-table-row, 
            #sidebar .sidebar-content,
            #heading {
                display: block;
                height: 100%;
            }

            #columns {
                padding: 0 10px 0 0;
                overflow-x: auto;
            }

            #columns-header {
                display: none;
            }

            div.pager {
                display: none;
            }

            #briefing-content.hidden-content {
                position: absolute;
                left: 1000px;
                height: 0px;
                width: 0px;
            }

            #heading.full-screen-sidebar > ul {
                 overflow-y: auto!important;
                 height: 100%!important;
            }

            #heading.full-screen-sidebar {
                max-height: none;
                height: 100%;
            }

            .modal-frame {
                height: 100%;
                width: 100%;
                border: none;
            }

            .global-container {
                overflow: hidden;
            }

            #fullscreen-modal-window {
                width: 100%;
                height: 100%;
                position: fixed;
                position: -ms-page;
                top: 0;
                z-index: 1000;
                left: 0;
                padding: 5px 10px;
            }

            #fullscreen-modal-window .fullscreen-modal-wrapper {
                background-color: white;
                padding: 5px;
                border-radius: 4px;
                height: 100%;
                position: relative;
                display: flex;
                flex-direction: column;
            }

            #fullscreen-modal-window .fullscreen-modal-wrapper .fullscreen-modal-body {
                flex: 1;
            }

            #fullscreen-modal-window .fullscreen-modal-wrapper .fullscreen-modal-titlebar {
                border-bottom: 1px solid #e5e5e5;
            }

            #fullscreen-modal-window .fullscreen-modal-close-btn-wrapper {
                display: flex;
                flex-direction: row-reverse;
                height: 32px;
                align-items: center;
            }

            #fullscreen-modal-window button.close-modal {
                -webkit-appearance: none;
                padding: 0;
                cursor: pointer;
                background: 0 0;
                border: 0;
                opacity: 1;
                font-size: 16px;
            }

            #fullscreen-modal-window .fullscreen-modal-titlebar-content h3 {
                margin-top: 30px;
            }

            #sidebar-container.empty-sidebar {
                display: none;
            }

            #fullscreen-modal-window button.close-modal span.close-btn {
                display: block;
                background: url(/Content/Images/helpclose-icon.png) no-repeat center center;
                width: 16px;
                height: 16px;
                background-size: cover;
            }

            #fullscreen-modal-window .fullscreen-modal-titlebar-content {
                padding-top: 5px;
                padding-bottom: 10px;
            }

            #fullscreen-modal-window .fullscreen-modal-titlebar-content h3 {
                margin: 0;
            }

            @supports not selector(::-webkit-scrollbar) {
                #heading {
                    scrollbar-width: thin;
                    scrollbar-color: #2d89dc #fdfdfd;
                }
            }
            @supports selector(::-webkit-scrollbar) {
                #heading > ul::-webkit-scrollbar {
                    width: 6px;
                }
                #heading > ul::-webkit-scrollbar-track {
                    background-color: #e8e8e8;
                    border-radius: 2px;
                }
                #heading > ul::-webkit-scrollbar-thumb {
                    background-color: #2a75ac;
                    border-radius: 2px;
                    border: 3px solid #2a75ac;
                }

                #heading > div::-webkit-scrollbar {
                    width: 6px;
                }
                #heading > div::-webkit-scrollbar-track {
                    background-color: #e8e8e8;
                    border-radius: 2px;
                }
                #heading > div::-webkit-scrollbar-thumb {
                    background-color: #2a75ac;
                    border-radius: 2px;
                    border: 3px solid #2a75ac;
                }
            }
        }
    </style>
";

        /// <summary>
        /// Ends right after "sessionId: ", so whatever RenderScripts writes next becomes the raw
        /// value of that property, with no quotes added.
        /// </summary>
        private const string ScriptStart = @"
    <script type=""text/javascript"">
        window.PageLister.init({
            fontSizeStorageKey: 'bFontSize',
            sessionId: ";

        /// <summary>
        /// Closes the sessionId property and opens a single-quoted string for mobileColumnsHeader,
        /// which RenderScripts fills with the encoded briefing name.
        /// </summary>
        private const string ScriptMiddle = @",
            isMaxVerticalStretchForContent: true,
            mobileColumnsHeader: '";

        /// <summary>
        /// Closes that quote and the init call, then adds a DOM-ready handler. "Mobile mode" means
        /// #mobile-sidebar exists and has a non-null offsetParent, that is, it is displayed. With
        /// heading items, desktop mode attaches the sidebar widget, while mobile mode copies the
        /// column header into the modal title, moves #columns-box into the modal body and hides
        /// #briefing-content. The resize handler repeats this check. The have-content flag makes
        /// sure #columns-box is moved back into the content row only once. The widget is created
        /// only if absent and destroyed only if present. Without items, only the empty-sidebar
        /// class is toggled.
        /// </summary>
        private const string ScriptEnd = @"'
        });

        $(function () {
            var mobileSidebar = $('#mobile-sidebar');
            var heading = $('#heading');

            if ($('#heading ul').children().length > 0) {
                CreateFullScreenModalWindow();
                heading.addClass('with-children');

                if (mobileSidebar.length === 0 || mobileSidebar[0].offsetParent === null) {
                    heading.sidebar();
                }
                else {
                    $('#fullscreen-modal-window .fullscreen-modal-titlebar .fullscreen-modal-titlebar-content').html($('#columns-header').html());
                    $('#fullscreen-modal-window .fullscreen-modal-body')[0].appendChild($('#columns-box')[0]);
                    $(""#fullscreen-modal-window"").data('have-content', true);
                    $('#briefing-content').addClass('hidden-content');
                    heading.addClass('full-screen-sidebar')
                }

                $(window).on(""resize"", function () {
                    if (mobileSidebar.length === 0 || mobileSidebar[0].offsetParent === null) {
                        $('#briefing-content').removeClass('hidden-content');
                        heading.removeClass('full-screen-sidebar');

                        if ($(""#fullscreen-modal-window"").data('have-content') === true) {
                            $(""#fullscreen-modal-window"").data('have-content', false);
                            $(""#content-table .content-row"")[0].appendChild($('#columns-box')[0]);
                        }

                        if (heading.data(""sidebar"") === undefined) {
                            heading.sidebar();
                        }

                        $(""#fullscreen-modal-window"").data('have-content', false);
                        $(""#fullscreen-modal-window"").hide();
                    }
                    else {
                        if (heading.data(""sidebar"") !== undefined) {
                            heading.sidebar(""destroy"");
                        }

                        $('#fullscreen-modal-window .fullscreen-modal-titlebar .fullscreen-modal-titlebar-content').html($('#columns-header').html());
                        $('#fullscreen-modal-window .fullscreen-modal-body')[0].appendChild($('#columns-box')[0]);
                        $(""#fullscreen-modal-window"").data('have-content', true);

                        $('#briefing-content').addClass('hidden-content');
                        heading.addClass('full-screen-sidebar');
                    }
                });
            }
            else {
                if (mobileSidebar.length === 0 || mobileSidebar[0].offsetParent === null) {
                    $(""#sidebar-container"").removeClass(""empty-sidebar"");
                }
                else {
                    $(""#sidebar-container"").addClass(""empty-sidebar"");
                }
                window.PageLister.setDisplayPropertiesForScrollableView();
            }
        });
    </script>
";

        /// <summary>
        /// Starts with the quote and bracket that close the data-material-id attribute opened in
        /// RenderContent. It then closes #columns, adds the left and right page containers pulled
        /// up by a negative viewport margin, and closes #columns-box.
        /// </summary>
        private const string ContentEnd = @""">
        </div>

        <div class=""container-fixed"">
            <div class=""row"" style=""margin-top: -80vh; height: 100%; margin-left: 10px; margin-right: 10px;"">
                <div id=""left-page"" class=""col-xs-6""></div>
                <div id=""right-page"" class=""col-xs-6""></div>
            </div>
        </div>
    </div>
";

        /// <summary>
        /// Begins by closing the A- button column that RenderPanel left open. It then adds three
        /// view-selector buttons (scrollable, single page, two pages). The row and container stay
        /// open for RenderPanel's final write.
        /// </summary>
        private const string ViewSelector = @"</div>
                <div class=""view-selector-container col-xs-1"">
                    <div class=""view-selector-button"" id=""scrollable-view"">
                        <img class=""view-selector-image"" src=""/Content/Images/OnePageScroll.png""/>
                    </div>
                    <div class=""view-selector-button"" id=""one-paged-view"">
                        <img class=""view-selector-image"" src=""/Content/Images/OnePage.png""/>
                    </div>
                    <div class=""view-selector-button"" id=""standart-view"">
                        <img class=""view-selector-image"" src=""/Content/Images/TwoPages.png""/>
                    </div>
                </div>
            ";

        /// <summary>
        /// Sets the app-relative path the page reports for itself, so it identifies as the
        /// ShowBriefing Index view.
        /// </summary>
        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/ShowBriefing/Index.aspx";
        }

        /// <summary>
        /// Master page and content templates must be set up here, before the page builds its
        /// control tree; the master is chosen from MasterPageFile at that point, and later
        /// assignment is not accepted.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = MasterPage;
            // Runs the page's culture hook before any content renders, so helper output below uses
            // the request's culture settings.
            InitializeCulture();
            // Each id must match a placeholder in the master; a template whose id has no
            // placeholder is not rendered.
            AddContent("Briefing_Heading", RenderHeading);
            AddContent("Briefing_Css", RenderStyles);
            AddContent("Briefing_Js", RenderScripts);
            AddContent("Briefing_SidebarFooter", RenderSidebarFooter);
            AddContent("Briefing_SidebarBottom", RenderSidebarBottom);
            AddContent("Briefing_Content", RenderContent);
            AddContent("Briefing_Panel", RenderPanel);
        }

        /// <summary>
        /// Wraps a render method in a template builder; when the master instantiates the template,
        /// the container's render delegate is replaced so the container draws by calling render
        /// rather than rendering child controls.
        /// </summary>
        private void AddContent(string placeHolderId, RenderMethod render)
        {
            AddContentTemplate(placeHolderId, new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(render)));
        }

        /// <summary>
        /// The heading list comes from a separate child action, ShowHeadingList, given only the
        /// briefing id; the script later checks whether its list has items.
        /// </summary>
        private void RenderHeading(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t");
            Html.RenderAction("ShowHeadingList", new { briefingId = Model.BriefingId });
        }

        private void RenderStyles(HtmlTextWriter output, Control container)
        {
            output.Write(Styles);
        }

        /// <summary>
        /// Order matters: the three constants are fragments of one script, and the two model values
        /// fill the gaps. The briefing name is JavaScript-string-encoded because it lands inside a
        /// single-quoted literal; for example, a name containing ' is written as \' and cannot end
        /// the string early.
        /// </summary>
        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            output.Write(ScriptStart);
            output.Write(Model.SessionId);
            output.Write(ScriptMiddle);
            output.Write(HttpUtility.JavaScriptStringEncode(Model.BriefingName));
            output.Write(ScriptEnd);
        }

        /// <summary>
        /// In customizable mode the form holds only a back button; otherwise it holds only the
        /// submit that posts to the Exam controller. The participants list is written after the
        /// form is disposed, so it sits outside the form.
        /// </summary>
        private void RenderSidebarFooter(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t");
            using (BeginExamForm())
            {
                WriteExamFields(output, "\n\t\t");
                if (Model.IsPartOfCustomizable)
                {
                    Html.BriefingButton("Назад", GoBackScript, new { @class = BackButtonClass });
                }
                else
                {
                    Html.BriefingSubmit("Перейти к вопросам", new { @class = "sidebar-system-button" });
                }
            }

            RenderParticipants();
        }

        /// <summary>
        /// Matches RenderSidebarFooter except that, outside customizable mode, a back button with
        /// id go-back-button is added after the submit button.
        /// </summary>
        private void RenderSidebarBottom(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            using (BeginExamForm())
            {
                WriteExamFields(output, "\n\t    ");
                if (Model.IsPartOfCustomizable)
                {
                    Html.BriefingButton("Назад", GoBackScript, new { @class = BackButtonClass });
                }
                else
                {
                    Html.BriefingSubmit("Перейти к вопросам", new { @class = "sidebar-system-button" });
                    Html.BriefingButton("Назад", GoBackScript, new { id = "go-back-button", @class = BackButtonClass });
                }
            }

            RenderParticipants();
        }

        /// <summary>
        /// Picks the Exam action from the model. For example, with 2 logins, FirstLoginId 7 and the
        /// webcam enabled, the action is Prepare. With a single login, no first login, or the
        /// webcam off, it is Begin. The empty area sends the post to the root Exam controller even
        /// when this view runs in an area. Callers wrap the result in using so that disposal writes
        /// the closing form tag.
        /// </summary>
        private MvcForm BeginExamForm()
        {
            var action = Model.Logins.Count > 1 && Model.FirstLoginId.HasValue && Model.IsWebCameraEnable
                ? "Prepare"
                : "Begin";

            return Html.BeginForm(
                action,
                "Exam",
                new
                {
                    area = string.Empty,
                    sessionId = Model.SessionId,
                    briefingId = Model.BriefingId,
                    loginId = Model.FirstLoginId,
                    briefingType = Model.BriefingType
                },
                FormMethod.Post);
        }

        /// <summary>
        /// A fresh GUID is generated on every call, so the two forms on one page post different
        /// TestUniqueId values. The separator only changes the whitespace between the two hidden
        /// fields.
        /// </summary>
        private void WriteExamFields(HtmlTextWriter output, string separator)
        {
            output.Write(Html.Hidden("TestUniqueId", Guid.NewGuid()));
            output.Write(separator);
            output.Write(Html.HiddenFor(m => m.IsUnscheduled));
            output.Write("\n\t\t\n        ");
        }

        /// <summary>
        /// Skipped when the model has no logins, so an empty session writes no participants block.
        /// </summary>
        private void RenderParticipants()
        {
            if (Model.Logins.Count > 0)
            {
                Html.CollapsibleSessionParticipants(Model.Logins);
            }
        }

        /// <summary>
        /// The briefing name is HTML-encoded here because it is markup text, not script; the page
        /// script later copies this header's inner HTML into the modal title. The briefing id is
        /// written inside a data-material-id attribute that ContentEnd closes.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <div id=\"columns-header\">\n\t\t<h3>");
            output.Write(HttpUtility.HtmlEncode(Model.BriefingName));
            output.Write("</h3>\n\t</div>\n\n    <div id=\"columns-box\">\n        <div id=\"columns\" data-material-id=\"");
            output.Write(Model.BriefingId);
            output.Write(ContentEnd);
        }

        /// <summary>
        /// Writes a bottom row of buttons: one always leads to the Splash index. The finish-viewing
        /// button steps back in history in customizable mode; otherwise it goes to the Cabinet
        /// briefings list in the Briefing area for this session.
        /// </summary>
        private void RenderPanel(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <div class=\"container-fixed\">\n        <div class=\"row\">\n            <div class=\"col-xs-3 smaller-paddings\" style=\"margin-left: 16px\">\n                ");
            Html.BriefingButton("На главную", Url.Action("Index", "Splash"), new { id = "goToMainPageButton" });
            output.Write("</div>\n            <div class=\"col-xs-4 smaller-paddings\">\n                ");
            if (Model.IsPartOfCustomizable)
            {
                Html.BriefingButton("Закончить просмотр", GoBackScript, new { id = "goToPrevPageButton" });
            }
            else
            {
                Html.BriefingButton(
                    "Закончить просмотр",
                    Url.Action("Briefings", "Cabinet", new { area = "Briefing", sessionId = Model.SessionId }),
                    new { id = "goToPrevPageButton" });
            }

            output.Write("</div>\n\n            ");
            // The font-size buttons and view selector are written only for non-streaming content;
            // streaming pages get just the two navigation buttons.
            if (!Model.HasStreamingContent)
            {
                output.Write("<div class=\"col-xs-2 smaller-paddings auto-width\">\n                    ");
                Html.BriefingButton("A+", new { id = "fontSizePlus" });
                output.Write("</div>\n                <div class=\"col-xs-2 smaller-paddings auto-width\">\n                    ");
                Html.BriefingButton("A-", new { id = "fontSizeMinus" });
                // Relies on ViewSelector starting with a closing div for the A- column opened just
                // above.
                output.Write(ViewSelector);
            }

            // Closes the row and fixed container opened at the start of RenderPanel, in both the
            // streaming and non-streaming branches.
            output.Write("</div>\n    </div>\n");
        }
    }
}
