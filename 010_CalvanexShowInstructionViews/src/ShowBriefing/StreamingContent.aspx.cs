/*
 * Renders a briefing page that shows streaming content in an iframe inside the
 * StreamingContentScreen master layout. The constructor stores the page path and, once per type,
 * the file dependencies. FrameworkInitialize then builds the control tree: it sets the master file
 * and registers one content template per named placeholder (styles, scripts, sidebar, sidebar
 * footer, sidebar bottom, pager script, spinner, content). Most templates install a render
 * delegate that writes markup straight from ShowBriefingViewModel. The pager template instead adds
 * one static script literal. Client scripts switch between a desktop sidebar widget and a
 * full-screen mobile sidebar, depending on whether #mobile-sidebar is visible.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Briefing.UI;
using Calvanex.ShowInstruction.ViewModels;
using Calvanex.UI.Helpers;

#pragma warning disable 108
namespace Calvanex.ShowInstruction.Views.ShowBriefing
{
/// <summary>
/// Page class bound to ShowBriefingViewModel. Because it implements IRequiresSessionState, ASP.NET
/// gives the request read and write session access. It also serves directly as the IHttpHandler for
/// its virtual path.
/// </summary>
public class StreamingContentPage : 
    Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ShowInstruction.ViewModels.ShowBriefingViewModel>,
    global::System.Web.SessionState.IRequiresSessionState,
    global::System.Web.IHttpHandler
{
    
    /// <summary>
    /// Static flag set by the first constructed instance after it computes the file dependencies.
    /// Later instances skip that work and reuse the shared static value.
    /// </summary>
    private static bool @__initialized;
    
    /// <summary>
    /// Passed to SetStringResourcePointer with offset 0 during FrameworkInitialize, before the
    /// control tree is built.
    /// </summary>
    private static object @__stringResource;
    
    /// <summary>
    /// Wrapped dependency list shared by every instance. The first constructor fills it, and
    /// FrameworkInitialize attaches it to each page, so edits to either listed file invalidate the
    /// page.
    /// </summary>
    private static object @__fileDependencies;
    
    /// <summary>
    /// Backing store for AutoHandlers. It is static, so a value set through one page instance is
    /// seen by every other instance.
    /// </summary>
    private static int @__autoHandlers;

    public StreamingContentPage()
    {
        // Set on every instance, not only the first, because each page object needs its own
        // relative path.
        this.AppRelativeVirtualPath = "~/Views/ShowBriefing/StreamingContent.aspx";
        // Runs only until the first instance flips the flag. Any instance created before that
        // point also recomputes the same list, which is harmless because the result is identical.
        if ((StreamingContentPage.@__initialized == false))
        {
            // The master path here must stay equal to MasterPageFile in __BuildControlTree, so
            // that edits to the layout the page actually uses are tracked.
            StreamingContentPage.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "/Views/Shared/StreamingContentScreen.master",
                        "~/Views/ShowBriefing/StreamingContent.aspx"});
            StreamingContentPage.@__initialized = true;
        }
    }

    /// <summary>
    /// Obsolete override that only reads and writes the shared static field above; the page itself
    /// does no other work with it.
    /// </summary>
    [System.Obsolete()]
    protected override int AutoHandlers
    {
        get
        {
            return StreamingContentPage.@__autoHandlers;
        }
        set
        {
            StreamingContentPage.@__autoHandlers = value;
        }
    }

    /// <summary>
    /// Shortcut to the HttpApplication of the current request context.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Casts the context profile to DefaultProfile. A profile of any other type makes this getter
    /// throw InvalidCastException.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Builds the page tree once per page instance. Each AddContentTemplate key must match a
    /// ContentPlaceHolder ID in the master, or that content has nowhere to render. The literal
    /// controls added between registrations hold only whitespace.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(StreamingContentPage @__ctrl)
    {
        // Set before any template is registered, so the content templates are matched against this
        // master's placeholders.
        this.MasterPageFile = "/Views/Shared/StreamingContentScreen.master";

        // Culture is initialized before any template exists, so template rendering later runs
        // under the request culture.
        this.InitializeCulture();

        // beginregion template Briefing_Css


        // Register the template for Briefing_Css
        base.AddContentTemplate(@"Briefing_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_50)));

        // endregion

        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        // Whitespace literals stand where the page had text between content blocks. They carry no
        // markup and can be dropped without changing the layout.
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));

        // beginregion template Briefing_Js


        // Register the template for Briefing_Js
        base.AddContentTemplate(@"Briefing_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_51)));

        // endregion

        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));

        // beginregion template Briefing_Sidebar


        // Register the template for Briefing_Sidebar
        base.AddContentTemplate(@"Briefing_Sidebar", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_52)));

        // endregion

        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));

        // beginregion template Briefing_SidebarFooter


        // Register the template for Briefing_SidebarFooter
        base.AddContentTemplate(@"Briefing_SidebarFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_53)));

        // endregion

        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));

        // beginregion template Briefing_SidebarBottom


        // Register the template for Briefing_SidebarBottom
        base.AddContentTemplate(@"Briefing_SidebarBottom", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_54)));

        // endregion

        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));

        // beginregion template Briefing_SidebarPagerEnablingJs


        // Register the template for Briefing_SidebarPagerEnablingJs
        base.AddContentTemplate(@"Briefing_SidebarPagerEnablingJs", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_55)));

        // endregion

        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));

        // beginregion template Briefing_Spinner


        // Register the template for Briefing_Spinner
        base.AddContentTemplate(@"Briefing_Spinner", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_56)));

        // endregion

        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));

        // beginregion template Briefing_Content


        // Register the template for Briefing_Content
        base.AddContentTemplate(@"Briefing_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_57)));

        // endregion
    }

    /// <summary>
    /// Writes the style block for the Briefing_Css placeholder. RenderExtensions for the layout CSS
    /// path is called first, so the inline rules come after whatever it contributes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__Render__bctrl_50(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
    {
        @__output.Write("\n    ");

      // Called only for its effect; the page writes nothing of its own between this call and the
      // style block.
      this.Platform.RenderExtensions("/instruction/layout/css"); 
        
        // Up to 991px wide, the page becomes a flex column: pager, footers and learning panel are
        // hidden, and the heading list fills the height. The hidden-content and
        // full-screen-sidebar classes toggled by the Briefing_SidebarPagerEnablingJs script are
        // defined here, along with the #fullscreen-modal-window layout. The IE-only query sets
        // #streaming-content to 48vw high. Screens at most 450px tall zoom .modal-frame.v3d to
        // 0.75.
        @__output.Write(@"<style>
        @media only screen and (max-width: 991px) {
            #briefing-streaming-content-container, #briefing-content-container {
                display: flex;
                flex-flow: column;
                height: 100%;
                gap: 10px;
            }

            #mobile-sidebar {
                display: table;
                min-height: 128px;
            }

            #briefing-content {
                flex: 1 1 auto;
            }

            #briefing-content .content-wrapper {
                height: 100%;
            }

            #mobile-sidebar {
                display: block;
                margin: 0;
            }

            body, html {
                min-width: auto;
                overflow: hidden;
                height: 100%;
            }

            #sidebar .sidebar-table-footer-group,
            .content-footer,
            .learning-panel-container {
                display: none;
            }

            #content {
                margin: 0;
                padding: 20px 10px !important;
                display: flex;
                min-height: 60vw;
            }

            #content-table {
                height: auto;
                display: flex;
            }

            .content-row {
                display: flex;
                width: 100%;
            }

            .global-container {
                margin: 0px 16px;
                padding: 10px 0;
                position: relative;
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

            #briefing-content {
                margin: 10px 0 20px 0;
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

            #sidebar .sidebar-table-row-group, 
            #sidebar .sidebar-table-row, 
            #sidebar .sidebar-content,
            #heading {
                display: block;
                height: 100%;
            }

            #heading.full-screen-sidebar {
                height: 100%;
                max-height: none;
            }

            .modal-frame {
                height: 100%;
                width: 100%;
                border: none;
            }

            .briefing-modal-window {
                width: 100%;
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
                position: absolute;
                right: 20px;
                top: 15px;
                opacity: 1;
                font-size: 16px;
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

        @media screen and (-ms-high-contrast: active), (-ms-high-contrast: none) and (max-width : 812px) {
            #streaming-content {
                height: 48vw;
            }

            #content {
                min-height: auto;
            }
        }

        @media only screen and (max-height: 450px){
            .modal-frame.v3d{
                zoom: 0.75;
            }
        }
    </style>
");
    }

    /// <summary>
    /// Gives the placeholder content control a render delegate, so the CSS markup is written at
    /// render time rather than kept as child controls.
    /// </summary>
    private void @__BuildControl__bctrl_50(global::System.Web.UI.Control @__ctrl)
    {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_50));
    }

    /// <summary>
    /// Writes the Briefing_Js script. PageLister is initialized with a font-size storage key and
    /// the session id. On document ready, the back link's target is chosen by IsPartOfCustomizable.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__Render__bctrl_51(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
    {
        @__output.Write("\n    ");

      // Called before the inline script, so anything it emits precedes the PageLister.init call
      // below.
      this.Platform.RenderExtensions("/calvanex/show-instruction/js"); 
        
        @__output.Write("<script type=\"text/javascript\">\n        window.PageLister.init({\n            fontSizeStora" +
                "geKey: \'bFontSize\',\n            sessionId: ");

        // Written into the JavaScript object literal without quotes or encoding, so the text form
        // of SessionId must already be a valid JavaScript literal, such as a number.
        @__output.Write(Model.SessionId); 
        
        @__output.Write("\n        });\n\n        $(function () {\n            ");

                 // A customizable session sends the back link through browser history with href
                 // "#" and an onclick that returns false. Otherwise the link points at the Cabinet
                 // Briefings action for this session.
                 if (Model.IsPartOfCustomizable)
            { 
            
            @__output.Write("\n                $(\'#back-to-briefings-list-link\')\n                    .attr(\"href\"" +
                    ", \"#\")\n                    .attr(\"onclick\", \"window.history.go(-1); return fals" +
                    "e;\");\n            ");

            }   
                else
            {
            
            @__output.Write("\n                $(\'#back-to-briefings-list-link\')\n                    .attr(\"href\"" +
                    ", \'");

            // The generated URL is placed inside single quotes in the script. For example, it
            // might carry Briefing equal to the session id as a route or query value.
            @__output.Write(Url.Action("Briefings", "Cabinet", new { Briefing = Model.SessionId })); 
            
            @__output.Write("\');\n            ");

            } 
            
            @__output.Write("\n        });\n    </script>\n");
    }

    private void @__BuildControl__bctrl_51(global::System.Web.UI.Control @__ctrl)
    {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_51));
    }

    /// <summary>
    /// Writes the Briefing_Sidebar markup. StreamingHeadingListHtml is emitted unencoded inside
    /// #heading. The pager script later calls heading.sidebar() on this element or gives it the
    /// full-screen-sidebar class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__Render__bctrl_52(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
    {
        @__output.Write("\n    <div id=\"heading\">\n        ");

        @__output.Write(Model.StreamingHeadingListHtml); 
        
        @__output.Write("\n    </div>\n");
    }

    private void @__BuildControl__bctrl_52(global::System.Web.UI.Control @__ctrl)
    {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_52));
    }

    /// <summary>
    /// Writes the Briefing_SidebarFooter block: a form posting to the Exam controller, then the
    /// participant list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__Render__bctrl_53(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
    {
        @__output.Write("\n    ");

    // Prepare is chosen only when all three conditions hold. Example: 2 logins, FirstLoginId 5 and
    // the web camera enabled give Prepare. With 1 login, a null FirstLoginId or the camera off,
    // the action is Begin.
    var formAction = (Model.Logins.Count > 1 && Model.FirstLoginId.HasValue && Model.IsWebCameraEnable) ? "Prepare" : "Begin"; 

 // The using block makes the form's closing tag be written when the block ends. Route values carry
 // session, material, first login and briefing type, and the form posts with POST.
 using (Html.BeginForm(formAction, "Exam", new
    {
        SelectedBriefingType = String.Empty, //hack to prevent proceeding definition ending of BriefingType in URL , |Init|
        Briefing = Model.SessionId,
        MaterialId = Model.BriefingId,
        LoginId = Model.FirstLoginId,
        BriefingType = Model.BriefingType
    }, FormMethod.Post)) 
{
        // A fresh Guid is written on every render. The footer and bottom forms on the same page
        // therefore carry different TestUniqueId values.
        @__output.Write(Html.Hidden("TestUniqueId", Guid.NewGuid())); 
        
        @__output.Write("\n        ");

        // Posts the current IsUnscheduled value back with the form.
        @__output.Write(Html.HiddenFor(m => m.IsUnscheduled)); 
        
        @__output.Write("\n        ");

        // In a customizable session only a history-back button is shown, so this helper renders no
        // submit control for the form. Otherwise a submit button is rendered.
        if (Model.IsPartOfCustomizable)
        {
            Html.BriefingButton("Назад", "javascript: window.history.go(-1);", new { @class="sidebar-system-button margin-top-middle show-briefing-btn" });
        }
		else
        {
            Html.BriefingSubmit("Перейти к вопросам", new { @class="sidebar-system-button" });
        }
}    

// The participant list is written after the form closes and only when at least one login exists.
// With zero logins, nothing follows the form.
if (Model.Logins.Count > 0)
{
    Html.CollapsibleSessionParticipants(Model.Logins);
} 
    }

    /// <summary>
    /// Installs the footer render delegate on the placeholder content control.
    /// </summary>
    private void @__BuildControl__bctrl_53(global::System.Web.UI.Control @__ctrl)
    {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_53));
    }

    /// <summary>
    /// Writes the Briefing_SidebarBottom block: the same Exam form and participant list as the
    /// footer, plus a mobile iframe-sizing script. For non-customizable sessions, an extra back
    /// button is added after the submit.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__Render__bctrl_54(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
    {
        @__output.Write("\n    ");

    // Same rule as the footer: Prepare only with more than one login, a FirstLoginId value and the
    // camera enabled; otherwise Begin.
    var formAction = (Model.Logins.Count > 1 && Model.FirstLoginId.HasValue && Model.IsWebCameraEnable) ? "Prepare" : "Begin"; 

 using (Html.BeginForm(formAction, "Exam", new
    {
        SelectedBriefingType = String.Empty, //hack to prevent proceeding definition ending of BriefingType in URL , |Init|
        Briefing = Model.SessionId,
        MaterialId = Model.BriefingId,
        LoginId = Model.FirstLoginId,
        BriefingType = Model.BriefingType
    }, FormMethod.Post)) 
{
        // Gets its own new Guid, independent of the footer form's value.
        @__output.Write(Html.Hidden("TestUniqueId", Guid.NewGuid())); 
        
        @__output.Write("\n        ");

        @__output.Write(Html.HiddenFor(m => m.IsUnscheduled)); 
        
        @__output.Write("\n        ");

        // The customizable branch matches the footer and renders only the back button.
        if (Model.IsPartOfCustomizable)
        {
            Html.BriefingButton("Назад", "javascript: window.history.go(-1);", new { @class="sidebar-system-button margin-top-middle show-briefing-btn" });
        }
		else
        {
            Html.BriefingSubmit("Перейти к вопросам", new { @class="sidebar-system-button" });
            // The extra back button carries the id go-back-button, which the footer's back button
            // lacks, so scripts can target this one alone.
            Html.BriefingButton("Назад", "javascript: window.history.go(-1);", new { @class = "sidebar-system-button margin-top-middle show-briefing-btn", @id = "go-back-button" }); 
        } 
}    

// Participants are listed only when Logins is non-empty, as in the footer.
if (Model.Logins.Count > 0)
{
    Html.CollapsibleSessionParticipants(Model.Logins);
} 
        
        // Acts only in mobile view, meaning #mobile-sidebar exists and has a non-null offsetParent
        // (it is rendered). It then handles the window event onframeload, whose second argument's
        // target is the loaded frame. An #error element in the frame makes .content-wrapper 100%
        // high; otherwise it is auto. When a #boardFrame is present, IE (document.documentMode
        // set) hides the frame's overflow and sets it to 64vw; other browsers get a #content
        // min-height of 75vw. Reading contentDocument requires the frame to be same-origin.
        @__output.Write("<script> \n        $(function () {\n            var mobileSidebar = $(\'#mobile-sidebar\');\n" +
                "            var isMobilieView = mobileSidebar.length !== 0 && mobileSidebar[0].offsetParent !== null;\n\n" +
                "            if (isMobilieView) {\n" +
                "                $(window).on(\'onframeload\', function (e, el) {\n" +
                "                    var error = $(el.target.contentDocument).find(\'#error\');\n" +
                "                    var boardFrame = $(el.target.contentDocument).find(\'#boardFrame\');\n\n" +
                "                    $(el.target.contentDocument).find(\'body\').css({ \'min-width\': \'auto\', \'padding\': 0 });\n\n" +
                "                    var isIE = document.documentMode;\n\n" +
                "                    if (error.length) {\n" +
                "                        $(\'div.content-wrapper\').css(\'height\', \'100%\');\n" +
                "                    } else {\n" +
                "                        $(\'div.content-wrapper\').css(\'height\', \'auto\');\n" +
                "                    }\n\n" +
                "                    if (boardFrame.length) {\n" +
                "                        if (isIE) {\n" +
                "                            $(el.target.contentDocument).find(\'html\').css(\'overflow\', \'hidden\')\n" +
                "                            $(el.target).css(\'height\', \'64vw\');\n" +
                "                        } else {\n" +
                "                            $(\'#content\').css(\'min-height\', \'75vw\');\n" +
                "                        }\n" +
                "                    }\n" +
                "                });\n" +
                "            }\n" +
                "        })\n" +
                "    </script>\n");
    }

    /// <summary>
    /// Installs the bottom-block render delegate.
    /// </summary>
    private void @__BuildControl__bctrl_54(global::System.Web.UI.Control @__ctrl)
    {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_54));
    }

    /// <summary>
    /// The pager script holds no model data, so it is added once as a literal child instead of a
    /// render delegate.
    /// </summary>
    private void @__BuildControl__bctrl_55(global::System.Web.UI.Control @__ctrl)
    {
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

        // On ready, the script creates the full-screen modal. In desktop view (mobile sidebar
        // absent or hidden) it turns #heading into a sidebar widget. In mobile view it hides
        // #briefing-content and makes the heading full-screen. On resize it re-checks. Going to
        // desktop removes both classes, creates the widget only if data("sidebar") is undefined,
        // and, if the modal is showing an iframe.modal-frame, hides it, clicks the current heading
        // item and removes the iframe. Going to mobile adds the classes and destroys any existing
        // widget. The image rewrite at the end runs immediately, not on ready, so it touches only
        // images already in the DOM.
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <script type=\"text/javascript\">\n        $(function () {\n            Cre" +
                "ateFullScreenModalWindow();\n            var mobileSidebar = $(\'#mobile-sidebar\');" +
                "\n            var heading = $(\'#heading\');\n            if (mobileSidebar.length " +
                "=== 0 || mobileSidebar[0].offsetParent === null) {\n                heading.sidebar" +
                "();\n            }\n            else {\n                $(\'#briefing-content\').add" +
                "Class(\'hidden-content\');\n                heading.addClass(\'full-screen-sidebar\')" +
                "\n            }\n\n            $(window).on(\"resize\", function () {\n             " +
                "   if (mobileSidebar.length === 0 || mobileSidebar[0].offsetParent === null) {\n    " +
                "                $(\'#briefing-content\').removeClass(\'hidden-content\');\n           " +
                "         heading.removeClass(\'full-screen-sidebar\');\n\n                    if (hea" +
                "ding.data(\"sidebar\") === undefined) {\n                        heading.sidebar();\n " +
                "                   }\n\n                    if ($(\"#fullscreen-modal-window\").css(\'di" +
                "splay\') === \"block\") {\n                        var modalContent = $(\'#fullscreen-mod" +
                "al-window .fullscreen-modal-body\').children().eq(0);\n                        if (moda" +
                "lContent.is(\"iframe\") && modalContent.hasClass(\"modal-frame\")) {\n                 " +
                "           $(\"#fullscreen-modal-window\").hide();\n                            $(\'#he" +
                "ading ul li div.current\').click();\n                            modalContent.remove();" +
                "\n                        }\n                    }\n                }\n          " +
                "      else {\n                    $(\'#briefing-content\').addClass(\'hidden-content\');" +
                "\n                    heading.addClass(\'full-screen-sidebar\')\n                    i" +
                "f (heading.data(\"sidebar\") !== undefined) {\n                        heading.sidebar(" +
                "\"destroy\");\n                    }\n                }\n            });\n        })" +
                ";\n\n        $(\"#columns-box:not(.zoom-image)\")\n            .find(\"img\")\n    " +
                "        // CSS default values:\n            .css(\"width\", \"auto\")\n            .cs" +
                "s(\"height\", \"auto\")\n            .css(\"display\", \"inline\")\n            // ad" +
                "d responsive\n            .addClass(\"img-responsive\");\n    </script>\n"));
    }

    /// <summary>
    /// Renders the Spinner partial and then calls spinner.acquire(). A global spinner object must
    /// therefore exist when this inline script runs.
    /// </summary>
    private void @__Render__bctrl_56(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
    {
        @__output.Write("\n    ");

      Html.RenderPartial("Spinner"); 
        
        @__output.Write("<script>\n        spinner.acquire();\n    </script>\n");
    }

    /// <summary>
    /// Installs the spinner render delegate.
    /// </summary>
    private void @__BuildControl__bctrl_56(global::System.Web.UI.Control @__ctrl)
    {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_56));
    }

    /// <summary>
    /// Writes the Briefing_Content block: the modal window partial, then #columns, whose data
    /// attributes carry the material id and two flags, wrapping the #streaming-content iframe.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__Render__bctrl_57(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
    {
        @__output.Write("\n    ");

  // Rendered before #columns-box, so the modal markup precedes the content columns in the output.
  Html.RenderPartial("BriefingModalWindow"); 
        
        @__output.Write("<div id=\"columns-box\" style=\"height: 100%;\">\n        <div id=\"columns\" \r\n   " +
                "          data-material-id=\"");

        @__output.Write(Model.BriefingId); 
        
        @__output.Write("\" \r\n             data-has-streaming-content=\"");

        // Booleans are written through Write(bool), so these attributes hold "True" or "False"
        // with a capital first letter.
        @__output.Write(Model.HasStreamingContent); 
        
        @__output.Write("\" \r\n             data-has-streaming-heading-list=\"");

        @__output.Write(Model.HasStreamingHeadingListHtml); 
        
        @__output.Write("\"\r\n             style=\"padding: 0;\">\n            <p style=\"height: 100%; ma" +
                "rgin: 0\">\n                <iframe id=\"streaming-content\" \r\n                 " +
                "       width=\"100%\" \r\n                        height=\"100%\"\r\n                   " +
                "     frameBorder=\"0\"\r\n                        allowfullscreen=\"true\"\r\n            " +
                "            ");

        // The src attribute is written only when there is no heading list. Example:
        // HasStreamingHeadingListHtml false and BriefingId 42 give
        // src="/ShowBriefing/StreamingContent/42/". When the flag is true, the iframe is emitted
        // without a src attribute.
        @__output.Write(Model.HasStreamingHeadingListHtml ? string.Empty : $"src=\"/ShowBriefing/StreamingContent/{Model.BriefingId}/\""); 
        
        @__output.Write(">\n                </iframe>\n            </p>\n        </div>\n    </div>" +
                "\n");
    }

    /// <summary>
    /// Installs the content render delegate.
    /// </summary>
    private void @__BuildControl__bctrl_57(global::System.Web.UI.Control @__ctrl)
    {
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_57));
    }

    /// <summary>
    /// The base initialization runs first, then the string resource pointer is set, the tree is
    /// built, and the shared dependencies are attached. The templates must be registered here,
    /// before the page lifecycle reaches the master's placeholders.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        base.SetStringResourcePointer(StreamingContentPage.@__stringResource, 0);
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(StreamingContentPage.@__fileDependencies);
    }

    /// <summary>
    /// Returns a fixed constant for this page type, unchanged across requests and instances.
    /// </summary>
    public override int GetTypeHashCode()
    {
        return 726322725;
    }

    static StreamingContentPage()
    {
    }
}
}
#pragma warning restore 108
