/*
 * Renders a briefing's instruction set inside the ShowInstruction master page. FrameworkInitialize
 * builds the control tree, which registers one template builder per named master placeholder. Each
 * builder except the CSS one attaches a render delegate that writes markup from the
 * ShowBriefingViewModel when its placeholder renders; the CSS builder adds one fixed literal
 * instead. The heading, script, sidebar, content, footer and panel slots all read the same Model,
 * so they share SessionId, Logins and the customizable flag. File dependencies are resolved once
 * per type in the constructor and shared by every instance through static fields.
 */
#pragma warning disable 1591

using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Briefing.UI;

namespace Calvanex.ShowInstruction.Views.ShowBriefing {
    
    
    /// <summary>
    ///InstructionSetPage
    ///</summary>
    public class InstructionSetPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ShowInstruction.ViewModels.ShowBriefingViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is set once for the type; after the first constructor call, later
        /// instances reuse __fileDependencies instead of resolving the paths again.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 during FrameworkInitialize.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list for the master page and this view, built by the first
        /// constructor and attached to every instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through any instance
        /// is seen by all instances.
        /// </summary>
        private static int __autoHandlers;
        
        public InstructionSetPage() {
            this.AppRelativeVirtualPath = "~/Views/ShowBriefing/InstructionSet.aspx";
            // The static flag means the two-entry dependency array is built only on the first
            // construction of this type.
            if (!__initialized) {
                string[] dependencies = new string[2];
                // The master path here matches MasterPageFile in __BuildControlTree; keep the two
                // in step when changing the master.
                dependencies[0] = "/Views/Shared/ShowInstruction.master";
                dependencies[1] = "~/Views/ShowBriefing/InstructionSet.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes the shared static field rather than per-instance state.
        /// </summary>
        [global::System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The direct cast throws InvalidCastException if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Sets the master page, then registers each content template by placeholder name. These
        /// names must match the ContentPlaceHolder IDs in ShowInstruction.master. Each builder is
        /// called only when the master instantiates that placeholder.
        /// </summary>
        private void __BuildControlTree(InstructionSetPage __ctrl) {
            // Set during FrameworkInitialize, which runs before PreInit, the last point at which a
            // page may still choose its master.
            this.MasterPageFile = "/Views/Shared/ShowInstruction.master";
            this.InitializeCulture();
            // The number in each builder's name pairs it with the render delegate of the same
            // number below.
            this.AddContentTemplate("Briefing_Heading", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_39)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_40)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_41)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_SidebarFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_42)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_SidebarBottom", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_43)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Briefing_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_44)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_ContentFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_45)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Panel", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_46)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Writes a newline and tab, then calls Html.Tab with true, the briefing name and two empty
        /// strings; the return value of Html.Tab is not written to __output.
        /// </summary>
        private void __Render__bctrl_39(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t");
            Html.Tab(true, Model.BriefingName, string.Empty, string.Empty);
        }

        private void __BuildControl__bctrl_39(global::System.Web.UI.Control __ctrl) {
            // The render delegate makes the placeholder produce its content from
            // __Render__bctrl_39 at render time rather than from child controls.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_39));
        }

        /// <summary>
        /// Emits an inline call to window.PageLister.init with a fixed font-size storage key.
        /// Model.SessionId is written without quotes or encoding, so it must render as a valid
        /// script value; a session id of 42 gives sessionId: 42. The view-model script is then
        /// loaded.
        /// </summary>
        private void __Render__bctrl_40(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t<script type=\"text/javascript\">\n        window.PageLister.init({\n            fontSizeStorageKey: \'bFontSize\',\n            sessionId: ");
            __output.Write(Model.SessionId);
            __output.Write("\n\t\t\t});\n    </script>\n\t<script type=\"text/javascript\" src=\"");
            // Url.Content resolves the ~ path against the application root, so the script URL
            // stays correct when the site runs under a virtual directory.
            __output.Write(Url.Content("~/Scripts/Calvanex.ViewModels.js"));
            __output.Write("\"></script>\n");
        }

        private void __BuildControl__bctrl_40(global::System.Web.UI.Control __ctrl) {
            // Same pattern as the heading slot: the script markup comes only from the render
            // delegate.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_40));
        }

        /// <summary>
        /// Unlike the other slots, the CSS slot has no render delegate and adds one fixed literal.
        /// Its media block for widths up to 991px hides the sidebar footer group, the content
        /// footer and the learning panel, and switches the content areas to flex columns. The
        /// second style block sizes the panel buttons whose ids __Render__bctrl_46 uses.
        /// </summary>
        private void __BuildControl__bctrl_41(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
	<style>
    @media only screen and (max-width: 991px) {

        #mobile-sidebar {
            display: block;
            margin: 0 0 10px 0;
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
            display: table-row;
            width: 100%;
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

        .sidebar-footer form .briefing-button {
            height: 59px;
        }

        .sidebar-footer .briefing-button-main {
            background: linear-gradient(to bottom, #e5eef5 0%, #dae5ee 50%, #f0f4f5 100%);
        }
        .sidebar-footer .briefing-button-text {
            color: #343233;
        }

        .sidebar-table-row .sidebar-footer form {
            margin-right: 0;
        }

        .sidebar-footer form .briefing-button {
            height: 59px;
        }

        #sidebar {
            margin-left: 0;
        }

		#sidebar .tab {
			height: 48px;
			text-align: left;
			border-radius: 8px;
			margin-bottom: 4px;
		}

		#sidebar .tab-wrapper {
			height: 100%;
		}

        .sidebar-footer .briefing-button {
            height: 59px;
        }

		#heading {
			margin-right: 0;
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
        }
    }
</style>
<style type=""text/css"">
	#goToMainPageButton, #goToPrevPageButton { margin: 20px 10px 20px 10px; width: 310px; display: inline-block; text-transform: uppercase; }
	#fontSizePlus, #fontSizeMinus { margin: 20px 10px 20px 10px; width: 89px; display: inline-block; vertical-align: top; }
	#fontSizePlus { font-size: 30pt; }
	#fontSizeMinus { font-size: 14pt; }
	.table td h2 { text-align: left; }
	.table .briefing-table-body tr td:first-of-type { width: 1% }
	.table .briefing-table-pager .briefing-table-current-page { padding-top: 0; }
</style>
"));
        }

        /// <summary>
        /// Sidebar footer actions chosen from the model. With at least one login or a customizable
        /// briefing, a form is posted. It is the AuthUser/ConfirmBriefing form when neither
        /// ShowExamButton nor IsCustomizable is set, and the exam form otherwise. With no logins
        /// and no customizable briefing, only a finish link to the cabinet appears. The back button
        /// follows in every case.
        /// </summary>
        private void __Render__bctrl_42(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t");
            if (Model.Logins.Count > 0 || Model.IsCustomizable) {
                if (!Model.ShowExamButton && !Model.IsCustomizable) {
                    // Html.BeginForm inside using writes the opening form tag and closes it on
                    // Dispose, so the hidden fields and submit button must be emitted inside this
                    // block.
                    using (Html.BeginForm("ConfirmBriefing", "AuthUser", new {}, FormMethod.Post)) {
                        // The route values object is empty, so LoginId and ResultId in these
                        // hidden fields are the only data the confirmation form posts.
                        __output.Write(Html.Hidden("LoginId", Model.FirstLoginId));
                        __output.Write("\n\t\t\t\t");
                        __output.Write(Html.Hidden("ResultId", Model.ResultId));
                        __output.Write("\n\t\t\t\t");
                        Html.BriefingSubmit("С инструктажем ознакомлен", new { @class = "sidebar-system-button show-briefing-btn" });
                    }
                } else {
                    // Exam/Prepare is chosen only when there are two or more logins, FirstLoginId
                    // has a value and the web camera is enabled; otherwise the action is
                    // Exam/Begin. Example: 3 logins, FirstLoginId 7, camera off gives Begin. The
                    // anonymous object supplies the route values for the form's action URL.
                    using (Html.BeginForm(Model.Logins.Count > 1 && Model.FirstLoginId.HasValue && Model.IsWebCameraEnable ? "Prepare" : "Begin", "Exam", new {
                        Data = string.Empty,
                        sessionId = Model.SessionId,
                        briefingId = Model.BriefingId,
                        loginId = Model.FirstLoginId,
                        briefingType = Model.BriefingType
                    }, FormMethod.Post)) {
                        // A new Guid is generated on every render, so each page load posts a
                        // distinct TestUniqueId.
                        __output.Write(Html.Hidden("TestUniqueId", Guid.NewGuid()));
                        __output.Write("\n\t\t\t\t");
                        // HiddenFor binds by the expression's property name, so the field posts as
                        // IsUnscheduled and keeps the flag through the exam post.
                        __output.Write(Html.HiddenFor(m => m.IsUnscheduled));
                        __output.Write("\n\t\t\t\t");
                        Html.BriefingSubmit("Перейти к вопросам", new { @class = "sidebar-system-button show-briefing-btn" });
                    }
                }
            } else {
                // The name and id route values go into the Cabinet/Briefings link, with id
                // carrying the session.
                Html.BriefingButton("Закончить", Url.Action("Briefings", "Cabinet", new { name = "Briefing", id = Model.SessionId }), new { @class = "sidebar-system-button" });
            }
            // A script link that steps one entry back in browser history instead of calling a
            // server route.
            Html.BriefingButton("Назад", "javascript: window.history.go(-1);", new { @class = "sidebar-system-button margin-top-middle show-briefing-btn" });
            // A customizable briefing with no logins reaches here without a participant list.
            if (Model.Logins.Count > 0) {
                Html.CollapsibleSessionParticipants(Model.Logins);
            }
        }

        private void __BuildControl__bctrl_42(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_42));
        }

        /// <summary>
        /// Same branching as __Render__bctrl_42 but for the bottom sidebar slot. The only
        /// difference is the go-back-button id on the back button, so changes to the form logic
        /// must be made in both methods.
        /// </summary>
        private void __Render__bctrl_43(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t");
            if (Model.Logins.Count > 0 || Model.IsCustomizable) {
                if (!Model.ShowExamButton && !Model.IsCustomizable) {
                    using (Html.BeginForm("ConfirmBriefing", "AuthUser", new {}, FormMethod.Post)) {
                        __output.Write(Html.Hidden("LoginId", Model.FirstLoginId));
                        __output.Write("\n\t\t\t\t");
                        __output.Write(Html.Hidden("ResultId", Model.ResultId));
                        __output.Write("\n\t\t\t\t");
                        Html.BriefingSubmit("С инструктажем ознакомлен", new { @class = "sidebar-system-button show-briefing-btn" });
                    }
                } else {
                    using (Html.BeginForm(Model.Logins.Count > 1 && Model.FirstLoginId.HasValue && Model.IsWebCameraEnable ? "Prepare" : "Begin", "Exam", new {
                        Data = string.Empty,
                        sessionId = Model.SessionId,
                        briefingId = Model.BriefingId,
                        loginId = Model.FirstLoginId,
                        briefingType = Model.BriefingType
                    }, FormMethod.Post)) {
                        __output.Write(Html.Hidden("TestUniqueId", Guid.NewGuid()));
                        __output.Write("\n\t\t\t\t");
                        __output.Write(Html.HiddenFor(m => m.IsUnscheduled));
                        __output.Write("\n\t\t\t\t");
                        Html.BriefingSubmit("Перейти к вопросам", new { @class = "sidebar-system-button show-briefing-btn" });
                    }
                }
            } else {
                Html.BriefingButton("Закончить", Url.Action("Briefings", "Cabinet", new { name = "Briefing", id = Model.SessionId }), new { @class = "sidebar-system-button" });
            }
            // Carries the id go-back-button, which the back button in the other sidebar slot
            // lacks.
            Html.BriefingButton("Назад", "javascript: window.history.go(-1);", new { id = "go-back-button", @class = "sidebar-system-button margin-top-middle show-briefing-btn" });
            if (Model.Logins.Count > 0) {
                Html.CollapsibleSessionParticipants(Model.Logins);
            }
        }

        private void __BuildControl__bctrl_43(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_43));
        }

        /// <summary>
        /// Main content: a header, then up to two numbered link tables. The header shows a fixed
        /// program title when IsCustomizable is set and the briefing name otherwise. Each table
        /// numbers its rows from 1 on its own counter.
        /// </summary>
        private void __Render__bctrl_44(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t<div id=\"columns-header\">\n\t\t<h3>");
            __output.Write(Model.IsCustomizable ? "Программа инструктажа" : Model.BriefingName);
            __output.Write("</h3>\n\t</div>\n\t<div class=\"table\" style=\"overflow: hidden;\">\n\t\t<div class=\"body\">\n\t\t\t");
            // The materials table appears only when BriefingsSet is non-null and has items.
            // InstructionSet and its Instructions are not null-checked below, so both must be
            // present.
            if (Model.BriefingsSet != null && Model.BriefingsSet.Count > 0) {
                __output.Write("<table cellpadding=\"0\" cellspacing=\"0\">\n\t\t\t\t<thead class=\"briefing-table-head\">\n\t\t\t\t\t<tr>\n\t\t\t\t\t\t<th colspan=\"2\"><a>Материалы для изучения</a></th>\n\t\t\t\t\t</tr>\n\t\t\t\t</thead>\n\t\t\t\t<tbody class=\"briefing-table-body\">\n\t\t\t\t\t");
                int briefingsCounter = 1;
                // Sorts by the display name: AlternativeName when non-empty, else Name, the same
                // choice used for the link text. Example: items (Name B, Alt A) and (Name C, no
                // Alt) sort as A, then C.
                var tests = Model.BriefingsSet.OrderBy(i => string.IsNullOrEmpty(i.AlternativeName) ? i.Name : i.AlternativeName);
                foreach (var test in tests) {
                    __output.Write("<tr>\n\t\t\t\t\t\t\t<td>\n\t\t\t\t\t\t\t\t<h2>");
                    // Post-increment writes the current number, then advances it, so rows read 1,
                    // 2, 3.
                    __output.Write(briefingsCounter++);
                    __output.Write("</h2>\n\t\t\t\t\t\t\t</td>\n\t\t\t\t\t\t\t<td>\n\t\t\t\t\t\t\t\t<h2>");
                    // ActionLink returns an IHtmlString, which HttpUtility.HtmlEncode passes
                    // through without encoding, so the anchor is emitted as markup. The link
                    // reopens ShowBriefing/Index for that item and carries the session, briefing
                    // type and both flags.
                    __output.Write(global::System.Web.HttpUtility.HtmlEncode(Html.ActionLink(string.IsNullOrEmpty(test.AlternativeName) ? test.Name : test.AlternativeName, "Index", "ShowBriefing", new { id = test.Id, isUnscheduled = Model.IsUnscheduled, sessionId = Model.SessionId, briefingType = Model.BriefingType, isCustomizable = Model.IsCustomizable}, null)));
                    __output.Write("</h2>\n\t\t\t\t\t\t\t</td>\n\t\t\t\t\t\t</tr>\n\t\t\t\t\t");
                }
                __output.Write("</tbody>\n\t\t\t</table>\n\t\t\t<br>\n\t\t\t");
            }
            // The instructions table is shown only when the set holds at least one instruction.
            if (Model.InstructionSet.Instructions.Count > 0) {
                __output.Write("<table cellpadding=\"0\" cellspacing=\"0\">\n\t\t\t\t<thead class=\"briefing-table-head\">\n\t\t\t\t\t<tr>\n\t\t\t\t\t\t<th colspan=\"2\"><a>Инструкции</a></th>\n\t\t\t\t\t</tr>\n\t\t\t\t</thead>\n\t\t\t\t<tbody class=\"briefing-table-body\">\n\t\t\t\t\t");
                int instructionsCounter = 1;
                // Instructions are ordered by Name alone; there is no alternative name here.
                var instructions = Model.InstructionSet.Instructions.OrderBy(i => i.Name);
                foreach (var instruction in instructions) {
                    __output.Write("<tr>\n\t\t\t\t\t\t\t<td>\n\t\t\t\t\t\t\t\t<h2>");
                    __output.Write(instructionsCounter++);
                    __output.Write("</h2>\n\t\t\t\t\t\t\t</td>\n\t\t\t\t\t\t\t<td>\n\t\t\t\t\t\t\t\t<h2>");
                    // Links to ShowInstruction/Index, passing the instruction id, the session and
                    // the id of this instruction set.
                    __output.Write(global::System.Web.HttpUtility.HtmlEncode(Html.ActionLink(instruction.Name, "Index", "ShowInstruction", new { id = instruction.Id, sessionId = Model.SessionId, instructionSetId = Model.InstructionSet.Id }, null)));
                    __output.Write("</h2>\n\t\t\t\t\t\t\t</td>\n\t\t\t\t\t\t</tr>\n\t\t\t\t\t");
                }
                __output.Write("</tbody>\n\t\t\t</table>\n\t\t\t");
            }
            // Closes the containers. A jQuery ready handler then applies the table plugin to every
            // .table element with grouping off, and a style sets the height of the
            // show-briefing-btn buttons that both sidebar slots use.
            __output.Write("</div>\n\t</div>\n\n    \n\n<script type=\"text/javascript\">$(function () { $(\'.table\').table({ grouping: false }) });</script>\n<style>\n    .show-briefing-btn {\n\t\theight: 69px;\n    }\n</style>\n");
        }

        private void __BuildControl__bctrl_44(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_44));
        }

        /// <summary>
        /// Wraps the output of Html.RenderStrikeAndPager(false) in a paging div that carries the
        /// hidden-xs and hidden-sm classes.
        /// </summary>
        private void __Render__bctrl_45(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <div class=\"paging  hidden-xs hidden-sm\">\n        <div class=\"briefing-table-pager\">\n            ");
            Html.RenderStrikeAndPager(false);
            __output.Write("</div>\n    </div>\n");
        }

        private void __BuildControl__bctrl_45(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_45));
        }

        /// <summary>
        /// Bottom panel: a home link, a finish-viewing link to the same Cabinet/Briefings route as
        /// the sidebar finish button, and A+ and A- buttons that get no URL. The ids match the
        /// fixed widths in the CSS slot.
        /// </summary>
        private void __Render__bctrl_46(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t");
            Html.BriefingButton("На главную", Url.Action("Index", "Splash"), new { id = "goToMainPageButton" });
            Html.BriefingButton("Закончить просмотр", Url.Action("Briefings", "Cabinet", new { name = "Briefing", id = Model.SessionId }), new { id = "goToPrevPageButton" });
            Html.BriefingButton("A+", new { id = "fontSizePlus" });
            Html.BriefingButton("A-", new { id = "fontSizeMinus" });
        }

        private void __BuildControl__bctrl_46(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_46));
        }

        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set, then
        /// __BuildControlTree sets the master and templates, and finally the shared dependencies
        /// are attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
        }
        /// <summary>
        /// Returns a constant, so every instance reports the same type hash.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1836209916;
        }
    }
}
#pragma warning restore 1591
