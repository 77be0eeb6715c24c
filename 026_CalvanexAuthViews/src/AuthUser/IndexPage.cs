/*
 * Renders the worker sign-in page, whose layout and menus depend on the model's Destination
 * (Preshift, WorkerStack, or any other value). Setup registers seven named content templates on a
 * master page. Each template points at one render method that writes markup, CSS or script
 * straight to the output, reading only the shared Model. Several sections repeat one guard,
 * "Destination is not WorkerStack, or SelectWorkersInfo is not empty", so a WorkerStack page with
 * no workers to choose drops the filter script, buttons list, pager and keyboard together. The
 * inline script relies on element ids that the other sections emit: #items, #passed-participants,
 * #exit-multiple and #enter-multiple.
 */
using System.Web.Mvc;

namespace Calvanex.Auth.Views.AuthUser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Calvanex.Auth.ViewModels;
    using Calvanex.Auth.I18N;
    using Calvanex.Briefing.UI;
    using Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler;
    using Calvanex.Briefing.Domain.Entities;
    using Calvanex.UI.Mvc;
    using Calvanex.UI.Helpers;
    
    /// <summary>
    /// Strongly typed view page over AuthUserIndexViewModel. The control tree is built in
    /// FrameworkInitialize, and the markup is produced later by the render delegates. The
    /// session-state marker interface makes ASP.NET load session for requests this handler serves.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Auth.ViewModels.AuthUserIndexViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so one value is shared by every instance in the
        /// application domain.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Static flag, so the dependency list is computed once per application domain rather than
        /// once per request.
        /// </summary>
        private static bool @__initialized = false;
        
        /// <summary>
        /// Sets the page's virtual path on every instance. On the first construction it also wraps
        /// the master page and view paths into __fileDependencies, which FrameworkInitialize
        /// attaches to each later instance.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/Index.aspx";
            if ((global::Calvanex.Auth.Views.AuthUser.IndexPage.@__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/BriefingTouchWithSidebar.master";
                dependencies[1] = "~/Views/AuthUser/Index.aspx";
                // Both the master page and this view are listed, so a change to either file is
                // tracked as a dependency of this page.
                global::Calvanex.Auth.Views.AuthUser.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Auth.Views.AuthUser.IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes the static __autoHandlers, so a value set through one instance is seen
        /// by all instances.
        /// </summary>
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Auth.Views.AuthUser.IndexPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Auth.Views.AuthUser.IndexPage.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Direct cast, so it throws InvalidCastException if the context profile is not a
        /// DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Sets the master page and culture, then registers one CompiledTemplateBuilder per master
        /// placeholder name. Each builder calls a __BuildControl method that only attaches a render
        /// delegate, so no markup is produced here. The literal newline controls between the
        /// templates are ordinary parsed children of the page.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Auth.Views.AuthUser.IndexPage @__ctrl) {
            this.MasterPageFile = @"/Views/Shared/BriefingTouchWithSidebar.master";
            // Culture is initialised before any template is registered, so localised strings read
            // later during rendering, such as the not-found message, use the request culture.
            this.InitializeCulture();
            // Placeholder names must match the content placeholders in the master page; a name
            // with no match leaves that section unrendered.
            this.AddContentTemplate("Briefing_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_12)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_13)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Sidebar", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_14)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_SidebarFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_15)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_16)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_ContentFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_17)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_BottomPanel", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_18)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Writes page CSS whose rules depend on Destination. WorkerStack caps #passed-participants
        /// at the viewport height minus 200px with overflow hidden, which is why the script adds
        /// pager buttons to scroll it. Preshift shrinks .sidebar-content to 1px. A responsive block
        /// is always appended after either branch.
        /// </summary>
        private void @__Render__bctrl_12(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");

    if (Model.Destination == SplashscreenButtons.WorkerStack)
    {

            
            __output.Write("<style type=\"text/css\">\n            #passed-participants {\n                margin-top: " +
                    "2px;\n                border-top-right-radius: 0;\n                border-top-left-" +
                    "radius: 11px;\n                max-height: calc(100vh - 200px);\n                " +
                    "overflow: hidden;\n                overflow-x: hidden;\n            }\n\n            " +
                    ".auth-session-participant:first-child {\n                border-top-right-radius" +
                    ": 0 !important;\n            }\n\n            .auth-session-participant:last" +
                    "-child {\n                border-bottom-right-radius: 0 !important;\n            " +
                    "    border-bottom-left-radius: 0 !important;\n            }\n\n            #con" +
                    "tent {\n                border-top-left-radius: 0;\n            }\n\n            .p" +
                    "ager {\n                margin-top: 0px !important;\n            }\n        </style" +
                    ">\n    ");

    }
    else if (Model.Destination == SplashscreenButtons.Preshift)
    {

            
            // Any destination other than WorkerStack and Preshift gets neither branch and only
            // receives the responsive block below.
            __output.Write("<style type=\"text/css\">\n            .sidebar-content {\n                height" +
                    ": 1px;\n            }\n        </style>\n    ");

    }

            // At widths of 991px or less, this hides the sidebar table rows and turns the content
            // container into a flex column. Order 2 on the sidebar and order 1 on the content puts
            // the sidebar below the content.
            __output.Write("<style>\n        @media only screen and (max-width: 991px) {\n\n            #" +
                    "sidebar .sidebar-table-row-group {\n                display: none;\n            }" +
                    "\n           \n            #briefing-content-container { \n                displ" +
                    "ay: flex; \n                flex-direction: column; \n            }\n\n            #" +
                    "sidebar-container { \n                order: 2;\n            }\n\n            #bri" +
                    "efing-content { \n                order: 1;\n            }\n\n            #conten" +
                    "t {\n                margin: 0px 16px;\n                background: #fff;\n          " +
                    "  }\n\n            .global-container {\n                margin: 10px 16px;\n      " +
                    "          padding: 0px;\n            }\n\n            #sidebar .sidebar-footer {" +
                    "\n                padding: 10px 16px 0 16px;\n            }\n\n            .briefi" +
                    "ng-button {\n                padding: 7px;\n            }\n\n            #workers-" +
                    "list {\n                min-height: 471px;\n            }\n        }\n    </style>" +
                    "\n");
        }
        /// <summary>
        /// Attaches the CSS render delegate to the template container; markup is written only when
        /// that container renders.
        /// </summary>
        private void @__BuildControl__bctrl_12(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_12));
        }
        
        /// <summary>
        /// Writes the page script. Which handlers are emitted depends on Model flags at render
        /// time. Everything runs in one jQuery ready callback, so the elements written by the
        /// sidebar and content sections already exist when it runs.
        /// </summary>
        private void @__Render__bctrl_13(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
  Platform.RenderExtensions("/briefing/auth/workers/js"); 

            
            __output.Write("<script type=\"text/javascript\">\n        $(function () {\n            ");

                // When exit is disallowed, the click on #exit-multiple is cancelled and a modal is
                // filled and shown instead. This happens only if the URL contains
                // "PreshiftBriefingListSelect" after its first character; otherwise the exit form
                // submits normally.
                if (Model.DisallowExit)
                {

            
            __output.Write("\n                if (location.href.indexOf(\"PreshiftBriefingListSelect\") > 0){\n      " +
                    "              $(\"#exit-multiple\").click(function(e) {\n                        e" +
                    ".preventDefault();\n                        pasteTitle(\'Выход из предсменного инс" +
                    "труктажа\');\n                        pasteBody(\'Выход из режима предсменного инст" +
                    "руктажа запрещен руководителем работ\');\n                        $(\"#background\").c" +
                    "ss(\'display\', \'\');\n                    });\n                }\n            ");

                }
                // Logins is enumerated only when AllowMultipleUsers is true, because of the
                // short-circuit, so it must be non-null in that case. With no signed-in logins
                // yet, the start button from the bottom menu is disabled.
                if (Model.AllowMultipleUsers && !Model.Logins.Any())
                {

            
            __output.Write("\n                $(\"#enter-multiple\").disable();\n            ");

            }
            
            
                if (Model.Destination == SplashscreenButtons.WorkerStack)
                {

            
            // The pager is shown only when #passed-participants overflows by more than 4px. For
            // example, scrollHeight 600 against clientHeight 596 gives 596 > 596, which is false,
            // so the pager stays hidden. Each up or down click scrolls the list by 200px.
            __output.Write("\n\n                var pager = $(\'#passed-participants\');\n\n                funct" +
                    "ion checkWorkerPagerNeed() {\n                    if (pager[0] && pager[0].scrollH" +
                    "eight - 4 > pager[0].clientHeight) {\n                        $(\'.sidebar-pager.pa" +
                    "ger\').show();\n                    } else {\n                        $(\'.sidebar-p" +
                    "ager.pager\').hide();\n                    }\n                }\n                chec" +
                    "kWorkerPagerNeed();\n\n                var passedParticipantsContainer = $(\'#passed-" +
                    "participants\');\n                $(\".pager-button-up\").click(function(){\n        " +
                    "            passedParticipantsContainer.scrollTop(passedParticipantsContainer.scro" +
                    "llTop()-200);\n                });\n                $(\".pager-button-down\").click(" +
                    "function(){\n                    passedParticipantsContainer.scrollTop(passedPart" +
                    "icipantsContainer.scrollTop()+200);\n                });\n            ");

                }
                
            
            // ItemsLoader.loadItems runs on every page load. The filter callback calls it again
            // after replacing the list contents.
            __output.Write("\n\n            ItemsLoader.loadItems();\n\n            ");

                // Same guard as the content footer and bottom panel, so the filter handler exists
                // exactly when the keyboard panel is rendered. For non-WorkerStack destinations
                // the short-circuit skips Count, so SelectWorkersInfo may be null there.
                if (Model.Destination != SplashscreenButtons.WorkerStack || Model.SelectWorkersInfo.Count() != 0)
                {

            
            // Typing in the keyboard panel posts to the URL stored in #items data-url with the
            // session, subdivision and search text. It then replaces the contents of #items with
            // the returned HTML, calls LoadCarousel only if it is defined, and reloads the items.
            __output.Write("\n                KeyboardPanel.onFilter = function (val) {\n                    $" +
                    ".post($(\"#items\").data(\"url\"),\n                        {\n                   " +
                    "         sessionId: ");
            // Session and subdivision ids are written unquoted into the script, so they appear in
            // the posted object as numeric literals rather than strings.
            __output.Write(Model.SessionId);

            
            __output.Write(",\n                            subdivisionId: ");
            __output.Write(Model.SubdivisionId);

            
            __output.Write(",\n                            search: val\n                        }, funct" +
                    "ion (html) {\n                            var items = $(\"#items\").html(\"\");\n " +
                    "                           items.html(html);\n                            $.i" +
                    "sFunction(LoadCarousel) && LoadCarousel();\n                            ItemsLoade" +
                    "r.loadItems();\n                        });\n                }\n            ");

                }
                
            
            // The width check runs once at load, so the resize handler is attached only if the
            // window starts narrower than 991px. Because the test is strict, a width of exactly
            // 991px gets the media query rules but not this handler. setContentHeight sets
            // #briefing-content to the container height minus its own current height; for example,
            // a container of 800 and content of 500 gives 300.
            __output.Write("\n\n            if ($(window).width() < 991) {\n                function setContentHeight() {\n" +
                    "                    var containerHeight = $(\"#briefing-content-container\").height();\n" +
                    "                    var bottonButtonsHeight = $(\"#briefing-content\").height();\n" +
                    "                    var contentHeight = containerHeight - bottonButtonsHeight;\n" +
                    "                    $(\"#briefing-content\").height(contentHeight);\n" +
                    "                }\n                setContentHeight();\n\n" +
                    "                $(window).on(\"resize\", function () {\n                    ");

                    // checkWorkerPagerNeed is defined only in the WorkerStack branch above, so the
                    // resize call is emitted under the same condition to avoid calling an
                    // undefined function.
                    if (Model.Destination == SplashscreenButtons.WorkerStack)
                    {
                
            
            __output.Write("\n                    checkWorkerPagerNeed();\n                    ");

                    }
                    
            
            __output.Write("\n                    setContentHeight();\n                });\n           " +
                    " }\n        });\n    </script>\n");

        }
        private void @__BuildControl__bctrl_13(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_13));
        }
        
        /// <summary>
        /// Writes the sidebar. Destinations other than Preshift and WorkerStack get an anonymous
        /// participant and the signed-in logins under id "participants". WorkerStack gets a fixed
        /// grid of passed workers plus a hidden pager. Preshift gets nothing.
        /// </summary>
        private void @__Render__bctrl_14(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");

     if (Model.Destination != SplashscreenButtons.Preshift && Model.Destination != SplashscreenButtons.WorkerStack) {
         Html.AnonymousSessionParticipant();
         Html.AuthSessionParticipants(Model.Logins, new { id = "participants"});
     } else if (Model.Destination == SplashscreenButtons.WorkerStack) { 

            
            __output.Write("<div id=\"passed-participants\">\n        ");
  // Exactly SubdivisionLimitation rows are written, whatever the number of passed workers. For
  // example, a limit of 5 with 2 passed workers gives 2 filled rows and 3 rows with the default
  // name text, an empty position and no photo. A limit of zero or less writes no rows.
  for (var i = 0; i < Model.SubdivisionLimitation; i++) { 
            var name = "Фамилия Имя Отчество";
            var position = string.Empty;
            var evidence = string.Empty;
            // Count and ElementAt enumerate PassedWorkers again on each pass. Workers past the
            // limit are never shown.
            if (i < Model.PassedWorkers.Count())
            {
                var worker = Model.PassedWorkers.ElementAt(i);
                name = worker.FullName;
                position = worker.Professions;
                evidence = worker.Evidence;
            }

            
            __output.Write("<div class=\"auth-session-participant\">\n                <div class=\"wrapper\">" +
                    "\n                    <div class=\"photo\">\n                        ");
 // The photo tag is written only when evidence is non-blank, so placeholder rows leave the photo
 // block empty.
 if (!string.IsNullOrWhiteSpace(evidence)) { 
            
            __output.Write("<img src=\"/!/evidence/");
            // The evidence value and the name are HTML-encoded before going into the src and alt
            // attributes, so quotes or angle brackets in the data cannot break out of the
            // attribute.
            __output.Write(HttpUtility.HtmlEncode(evidence));
            __output.Write("\" alt=\"");
            __output.Write(HttpUtility.HtmlEncode(name));
            __output.Write("\">\n                        ");
 } 
            
            __output.Write("</div>\n                    <div class=\"name\">");
            __output.Write(HttpUtility.HtmlEncode(name));
            __output.Write("</div>\n                    <div class=\"position\">");
            __output.Write(HttpUtility.HtmlEncode(position));
            __output.Write("</div>\n                    <div class=\"placeholder\"></div>\n               " +
                    " </div>\n            </div>\n        ");
  } 

            
            // The pager starts hidden. Only checkWorkerPagerNeed in the script shows it, once the
            // list overflows.
            __output.Write("</div>\n        <div class=\"pager sidebar-pager\" style=\"display: none;\">\n   " +
                    "         <div class=\"pager-button-up\"></div>\n            <div class=\"pager-butto" +
                    "n-down\"></div>\n        </div>\n    ");

     } 
    
        }
        private void @__BuildControl__bctrl_14(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_14));
        }
        
        /// <summary>
        /// Builds the bottom menu from up to three forms: start, back and exit. Each form posts to
        /// an action and controller, with route values or a reset model chosen by Destination and
        /// the login flags.
        /// </summary>
        private void @__Render__bctrl_15(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
  Html.BottomMenu(m =>
    {
        // The start button carries id "enter-multiple", which the script disables when no logins
        // exist yet. Its form passes SessionId as the subdivisionId route value.
        if (Model.AllowMultipleUsers)
        {
            m.MenuForm("Briefings", "Cabinet", new { action = "Briefing", subdivisionId = Model.SessionId }, () => {
                  m.BriefingSubmit("Начать", ButtonStyle.Simple, new { id = "enter-multiple" });
            });
        }
        // Back is shown for Preshift always, and for other destinations only when login is not
        // limited to a single subdivision. For example, WorkerStack with SingleSubdivisonLogin
        // true gets no back button.
        if (!Model.SingleSubdivisonLogin || Model.Destination == SplashscreenButtons.Preshift) {
            if (Model.Destination == SplashscreenButtons.Preshift) {
                m.MenuForm("EnterNumber", "PreshiftBriefing", new { subdivisionId = "PreshiftBriefing" }, () => {  
                    m.BriefingSubmit("Назад", new { id = "go-back-button" });
                });
            } else if (Model.Destination == SplashscreenButtons.WorkerStack) {
                // WorkerStack goes back to subdivision selection, carrying the WorkerStack
                // destination so the caller can return to the same mode.
                m.MenuForm("RedirectToSubdivisionSelectPost", "AuthUser", new { destination = SplashscreenButtons.WorkerStack}, () => {
                    m.BriefingSubmit("Назад", new { id = "go-back-button" });
                });
            } else {
                // For other destinations, back resets the session. The reset target is
                // WorkersWithCards when multiple users are allowed, otherwise Default.
                m.MenuForm("ResetSession", "AuthUser", new AuthUserResetSessionViewModel{ SessionId = Model.SessionId, Destination = Model.AllowMultipleUsers  ? SplashscreenButtons.WorkersWithCards : SplashscreenButtons.Default}, () => {
                    m.BriefingSubmit("Назад", new { id = "go-back-button" });
                });
            }
        }

        // Exit always appears for destinations other than WorkerStack and Preshift, and resets the
        // session with IsAboutToExit set. For WorkerStack and Preshift it appears only with
        // single-subdivision login, so a multi-subdivision WorkerStack page has no exit.
        if (Model.Destination != SplashscreenButtons.WorkerStack && Model.Destination != SplashscreenButtons.Preshift)
        {
            m.MenuForm("ResetSession", "AuthUser", new AuthUserResetSessionViewModel{ SessionId = Model.SessionId, IsAboutToExit = true }, () => {
                  m.BriefingSubmit("Выход", new { id = "exit-multiple" });
            });
        }
        else if (Model.SingleSubdivisonLogin)
        {
            if (Model.DisallowExit)
            {
                // With exit disallowed, the form gets empty action and controller names. On a URL
                // matching the script's check, the click handler cancels the submit and shows the
                // modal instead.
                m.MenuForm(string.Empty, string.Empty, new { subdivisionId = "PreshiftBriefing" }, () => {
                      m.BriefingSubmit("Выход", new { id = "exit-multiple" });
                });
            }
            else
            {
                m.MenuForm("DeactivateMode", "PreshiftBriefing", new { subdivisionId = "PreshiftBriefing" }, () => {
                      m.BriefingSubmit("Выход", new { id = "exit-multiple" });
                });
            }
        }
    }
  ); 
        }
        private void @__BuildControl__bctrl_15(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_15));
        }
        
        /// <summary>
        /// Writes the main content: the modal partial, a heading, a hidden-field form whose target
        /// depends on Destination, and the #items list. The list shows either a not-found message
        /// or a step header followed by a buttons list.
        /// </summary>
        private void @__Render__bctrl_16(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
  // The modal partial is written before the form and list, at the top of this section.
  Html.RenderPartial("BriefingModalWindow"); 

            
            __output.Write("<h1>Авторизация</h1>\n    ");

        if (Model.Destination != SplashscreenButtons.Preshift && Model.Destination != SplashscreenButtons.WorkerStack)
        {
            // Default destinations post to Photo and carry AllowMultipleUsers. Disposing the form
            // writes its closing tag, so #items is written outside the form. Both branches give
            // the worker id field id "worker-id" and the form id "select-worker-form".
            using (Html.BeginForm("Photo", "AuthUser", FormMethod.Post, new { id = "select-worker-form"  })) {

            
            __output.Write(Html.HiddenFor(m => m.WorkerId, new { id = "worker-id" }));
            __output.Write("\n        ");
            __output.Write(Html.HiddenFor(m => m.SessionId ));
            __output.Write("\n        ");
            __output.Write(Html.HiddenFor(m => m.SubdivisionId));
            __output.Write("\n        ");
            __output.Write(Html.HiddenFor(m => m.AllowMultipleUsers));
            __output.Write("\n        ");
            __output.Write(Html.HiddenFor(m => m.SingleSubdivisonLogin));
            __output.Write("\n     ");

            }
        }
        else
        {
            // Preshift and WorkerStack post to RedirectToPreshiftPhoto. They carry Destination and
            // SubdivisionLimitation in place of AllowMultipleUsers, so the next action can tell
            // the two modes apart.
            using (Html.BeginForm("RedirectToPreshiftPhoto", "AuthUser", FormMethod.Post, new { id = "select-worker-form"  })) {

            
            __output.Write(Html.HiddenFor(m => m.WorkerId, new { id = "worker-id" })); 

            
            __output.Write("\n            ");
            __output.Write(Html.HiddenFor(m => m.SessionId));
            __output.Write("\n            ");
            __output.Write(Html.HiddenFor(m => m.SubdivisionId));
            __output.Write("\n            ");
            __output.Write(Html.HiddenFor(m => m.SingleSubdivisonLogin));
            __output.Write("\n            ");
            __output.Write(Html.HiddenFor(m => m.Destination));
            __output.Write("\n            ");
            __output.Write(Html.HiddenFor(m => m.SubdivisionLimitation));
            __output.Write("\n     ");

                }
            }

            
            // The data-url built here is the endpoint the keyboard filter posts to. It carries
            // destination, number and limitation as route values, while session and subdivision
            // come from the post body.
            __output.Write("<div id=\"items\" data-url=\"");
            __output.Write(Url.Action("Workers", new { destination = Model.Destination, number = Model.Number, limitation = Model.SubdivisionLimitation })); 

            
            __output.Write("\">\n        ");
 // Because && binds tighter than ||, this reads as follows: either the mode is Preshift or
 // WorkerStack and SelectWorkersInfo is null or empty, or the mode is neither and Workers is null
 // or empty. Preshift and WorkerStack check only SelectWorkersInfo; the other destinations check
 // only Workers.
 if ((Model.Destination == SplashscreenButtons.Preshift || Model.Destination == SplashscreenButtons.WorkerStack) && (Model.SelectWorkersInfo == null || !Model.SelectWorkersInfo.Any()) || Model.Destination != SplashscreenButtons.Preshift && Model.Destination != SplashscreenButtons.WorkerStack && (Model.Workers == null || !Model.Workers.Any())) { 
            
            __output.Write("<div class=\"step\">\n              <span class=\"inscription\">");
            __output.Write(Calvanex.Auth.I18N.Auth.NotFoundPreshiftWorkers);
            __output.Write("</span>\n          </div>\n        ");
 } else { 
            // Shown whenever the relevant list has at least one entry.
            Html.StepHeader(1, "Выберите свои фамилию, имя, отчество из списка"); 
 }
            // Preshift with an empty SelectWorkersInfo still reaches ButtonsList and gets an empty
            // list under the not-found message. WorkerStack with an empty list skips it. Count
            // here is not null-guarded, so WorkerStack requires SelectWorkersInfo to be non-null.
            if (Model.Destination == SplashscreenButtons.WorkerStack && Model.SelectWorkersInfo.Count() != 0 || Model.Destination != SplashscreenButtons.WorkerStack) {
                if (Model.Destination == SplashscreenButtons.Preshift || Model.Destination == SplashscreenButtons.WorkerStack)
                {
                    // Both lists use id "workers-list", 10 items per page and two columns,
                    // matching the min-height rule in the CSS. Only the SelectWorkersInfo list
                    // adds the textInCircle option.
                    Html.ButtonsList(Model.SelectWorkersInfo, attributes: new Dictionary<string, object> {{"id", "workers-list"}, {"data-items-per-page", 10}, { "column-count", 2 } }, extraAttributes: new Dictionary<string, dynamic> {{"textInCircle", true}});   
                }
                else
                {
                    Html.ButtonsList(Model.Workers, attributes: new Dictionary<string, dynamic>{ { "id", "workers-list"}, {"data-items-per-page", 10}, { "column-count", 2} });   
                }
            } 
            
            __output.Write("</div>\n");
  
    }
        private void @__BuildControl__bctrl_16(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_16));
        }
        
        /// <summary>
        /// Writes the strike and pager under the content, guarded by the same condition as the
        /// keyboard panel and filter script.
        /// </summary>
        private void @__Render__bctrl_17(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
  
        // For WorkerStack, Count must run on a non-null SelectWorkersInfo. Other destinations
        // short-circuit before the call.
        if (Model.Destination != SplashscreenButtons.WorkerStack || Model.SelectWorkersInfo.Count() != 0) {
            Html.RenderStrikeAndPager(true);
        }
        
    }
        private void @__BuildControl__bctrl_17(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_17));
        }
        
        /// <summary>
        /// Renders the KeyboardPanel partial that the script's KeyboardPanel.onFilter handler
        /// depends on. It uses the same guard, so the handler is never attached without a panel.
        /// </summary>
        private void @__Render__bctrl_18(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
  
        if (Model.Destination != SplashscreenButtons.WorkerStack || Model.SelectWorkersInfo.Count() != 0) {
            Html.RenderPartial("KeyboardPanel");
        }
        
    }
        private void @__BuildControl__bctrl_18(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_18));
        }
        
        /// <summary>
        /// Order matters here. The base setup runs first, then the control tree is built, which
        /// sets the master page and registers templates before the page lifecycle uses them. The
        /// dependencies stored by the constructor are attached last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Auth.Views.AuthUser.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Reuses the static list computed on first construction, so every instance reports the
            // same master page and view paths.
            this.AddWrappedFileDependencies(global::Calvanex.Auth.Views.AuthUser.IndexPage.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value rather than computing one from the page's contents, so ASP.NET
        /// identifies this page type by that constant.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1274118255;
        }
    }
}
