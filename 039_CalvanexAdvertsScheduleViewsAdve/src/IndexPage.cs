/*
 * Renders the advert schedule page as a view on a shared master layout: inline CSS, one script
 * include, three period tabs, an exit button, an advert table and a pager. When the framework
 * initialises the page, FrameworkInitialize runs __BuildControlTree, which sets the master file
 * and registers one content template per placeholder. Each template's builder attaches a render
 * delegate, so at render time the matching __Render method writes markup straight to the output
 * and reads Model, Html and Url. File dependencies are computed once into static fields and shared
 * by all later instances.
 */
namespace Calvanex.AdvertsSchedule.Views.Advert {
    
    
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.AdvertsSchedule.ViewModels.AdvertScheduleViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance, so only the first constructed page fills __fileDependencies,
        /// and later constructors skip that work.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        private static int __autoHandlers;
        
        public IndexPage() {
            // The virtual path is set before the dependency check so each instance reports the
            // same view path.
            this.AppRelativeVirtualPath = "~/Views/Advert/Index.aspx";
            if ((global::Calvanex.AdvertsSchedule.Views.Advert.IndexPage.__initialized == false)) {
                string[] @__fileDependencies = new string[] {
                        "/Views/Shared/BriefingTouchWithSidebar.master",
                        "~/Views/Advert/Index.aspx"};
                // The wrapped list covers both the master file and this view, so a change to
                // either can mark the compiled page stale.
                global::Calvanex.AdvertsSchedule.Views.Advert.IndexPage.__fileDependencies = this.GetWrappedFileDependencies(@__fileDependencies);
                global::Calvanex.AdvertsSchedule.Views.Advert.IndexPage.__initialized = true;
            }
        }
        
        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by all instances
        /// of this page.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return Calvanex.AdvertsSchedule.Views.Advert.IndexPage.__autoHandlers;
            }
            set {
                Calvanex.AdvertsSchedule.Views.Advert.IndexPage.__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__BuildControlTree(Calvanex.AdvertsSchedule.Views.Advert.IndexPage @__ctrl) {
            // Setting MasterPageFile here works because this runs from FrameworkInitialize, before
            // PreInit ends, when ASP.NET still accepts a master page change.
            this.MasterPageFile = "/Views/Shared/BriefingTouchWithSidebar.master";
            this.InitializeCulture();
            // Each name passed to AddContentTemplate must match a placeholder in the master file;
            // the literal whitespace added between templates is parsed content, not part of any
            // template.
            this.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_1));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_2));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Sidebar", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_3));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_SidebarFooter", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_4));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t\n"));
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_5));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_6));
        }
        
        private void @__BuildControl__bctrl_1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Below 992px the tabs shrink from 150px to 48px and the content height becomes auto;
            // browsers without the ::-webkit-scrollbar selector get the standard scrollbar-width
            // and scrollbar-color rules instead.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<style type=\"text/css\">\n\t.tab { height: 150px; }\n    #content { min-height" +
                    ": 850px; } /* Для small и extra small (ширина <= 992px) устройств */\n\t.briefing-table-body .grouping h1 { margin: 0; }\n\t.briefing-tab" +
                    "le-body .grouping h2 { color: #596f86; }\n    @media (min-width: 992px) {\n    " +
                    "    #content {\n            border-top-left-radius: 0;\n        }\n\t}\n\n\t@me" +
                    "dia only screen and (max-width: 991px) {\n\t\t.briefing-button.sidebar-system-bu" +
                    "tton {\n\t\t\theight: 59px !important;\n\t\t\tpadding: 7px;\n\t\t}\n\t\t.tab { \n\t\t\theig" +
                    "ht: 48px;\n\t\t\tmargin-bottom: 10px;\n\t\t}\n\t\t#content { \n\t\t\tmin-height: 100% !im" +
                    "portant;\n\t\t\theight: auto;\n\t\t}\n\t\t.table {\n\t\t\tmargin-bottom: 0px !important;\n\t\t" +
                    "}\n\t\ttable {\n\t\t\tmargin-bottom: 0px !important;\n\t\t}\n\n\t\t@-moz-document url-pre" +
                    "fix() {\n\t\t\t#content {\n\t\t\t\theight: auto;\n\t\t\t}\n\t\t}\n\t\t\n        @supports not" +
                    " selector(::-webkit-scrollbar) {\n            #content {\n                scroll" +
                    "bar-width: thin;\n                scrollbar-color: #2d89dc #fdfdfd;\n            }" +
                    "\n        }\n        @supports selector(::-webkit-scrollbar) {\n            #content" +
                    "::-webkit-scrollbar {\n                width: 6px;\n            }\n            #con" +
                    "tent::-webkit-scrollbar-track {\n                background-color: #e8e8e8;\n      " +
                    "          border-radius: 20px;\n            }\n            #content::-webkit-scro" +
                    "llbar-thumb {\n                background-color: #2d89dc;\n                border" +
                    "-radius: 20px;\n                border: 3px solid rgba(255, 255, 255, 1);\n      " +
                    "      }\n        }\n\t}\n\t</style>\t\t\t\n"));
        }
        
        private void @__Render__bctrl_2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n\t<script type=\"text/javascript\" src=\"");
            // Url.Content resolves the app-relative path, so the script still loads when the site
            // runs under a virtual directory.
            @__output.Write(this.Url.Content("~/Scripts/Calvanex.ViewModels.js"));
            @__output.Write("\"></script>\t\t\n");
        }
        
        private void @__BuildControl__bctrl_2(System.Web.UI.Control @__ctrl) {
            // Attaching a render delegate means this placeholder is written by __Render__bctrl_2
            // at render time rather than through child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_2));
        }
        
        private void @__Render__bctrl_3(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            System.Web.Mvc.HtmlHelper<Calvanex.AdvertsSchedule.ViewModels.AdvertScheduleViewModel> __o0 = this.Html;
            // A tab counts as active only when Period has a value equal to that tab; for example,
            // a null Period gives HasValue false, so no tab is active whatever GetValueOrDefault
            // returns.
            System.Nullable<Calvanex.AdvertsSchedule.ViewModels.ActiveTab> __o1 = this.Model.Period;
            Calvanex.Briefing.UI.TabExtensions.Tab(
                (System.Web.Mvc.HtmlHelper)__o0, 
                ((bool)(((__o1.GetValueOrDefault() == (Calvanex.AdvertsSchedule.ViewModels.ActiveTab.None)) 
                            && __o1.HasValue) 
                            == true)), 
                "Все", 
                null, 
                this.Url.Action("Index", "Advert", new {
                        Period = Calvanex.AdvertsSchedule.ViewModels.ActiveTab.None,
                        SubdivisionId = this.Model.SubdivisionId
                }));
            System.Web.Mvc.HtmlHelper<Calvanex.AdvertsSchedule.ViewModels.AdvertScheduleViewModel> __o2 = this.Html;
            System.Nullable<Calvanex.AdvertsSchedule.ViewModels.ActiveTab> __o3 = this.Model.Period;
            Calvanex.Briefing.UI.TabExtensions.Tab(
                (System.Web.Mvc.HtmlHelper)__o2, 
                ((bool)(((__o3.GetValueOrDefault() == (Calvanex.AdvertsSchedule.ViewModels.ActiveTab.OrderDocuments)) 
                            && __o3.HasValue) 
                            == true)), 
                "Распорядительные документы", 
                null, 
                this.Url.Action("Index", "Advert", new {
                        Period = Calvanex.AdvertsSchedule.ViewModels.ActiveTab.OrderDocuments,
                        SubdivisionId = this.Model.SubdivisionId
                }));
            System.Web.Mvc.HtmlHelper<Calvanex.AdvertsSchedule.ViewModels.AdvertScheduleViewModel> __o4 = this.Html;
            System.Nullable<Calvanex.AdvertsSchedule.ViewModels.ActiveTab> __o5 = this.Model.Period;
            Calvanex.Briefing.UI.TabExtensions.Tab(
                (System.Web.Mvc.HtmlHelper)__o4, 
                ((bool)(((__o5.GetValueOrDefault() == (Calvanex.AdvertsSchedule.ViewModels.ActiveTab.Incidents)) 
                            && __o5.HasValue) 
                            == true)), 
                "Происшествия", 
                null, 
                this.Url.Action("Index", "Advert", new {
                        Period = Calvanex.AdvertsSchedule.ViewModels.ActiveTab.Incidents,
                        SubdivisionId = this.Model.SubdivisionId
                }));
        }
        
        private void @__BuildControl__bctrl_3(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_3));
        }
        
        private void @__Render__bctrl_4(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n\t");
            Calvanex.Briefing.UI.ButtonExtensions.BriefingButton(
                this.Html, 
                "Выход", 
                this.Url.RouteUrl("Default", new {
                        controller = "Splash",
                        action = "Index"
                }), new {
                    @class = "sidebar-system-button"});
        }
        
        private void @__BuildControl__bctrl_4(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_4));
        }
        
        private void @__Render__bctrl_5(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // The column widths in the header are fixed in pixels, and the body rows below must
            // keep the same four-column order.
            @__output.Write("\n    <div class=\"table\">\t\n\t    <div class=\"body\">\n\t\t    <table cellpadd" +
                    "ing=\"0\" cellspacing=\"0\" style=\"margin-bottom: 90px\">\n\t\t\t    <thead class=\"briefing" +
                    "-table-head\">\n\t\t\t\t    <tr>\n\t\t\t\t\t    <th style=\"width:880px;\"><a>");
            // Header texts come from resource properties, so their wording follows the current UI
            // culture set by InitializeCulture.
            @__output.Write(Calvanex.AdvertsSchedule.I18N.Advert.AdvertName);
            @__output.Write("</a></th>\n\t\t\t\t\t    <th style=\"width:242px;\"><a>");
            @__output.Write(Calvanex.AdvertsSchedule.I18N.Advert.AdvertType);
            @__output.Write("</a></th>\n\t\t\t\t\t    <th style=\"width:242px;\"><a>");
            @__output.Write(Calvanex.AdvertsSchedule.I18N.Advert.NotPassedYetWorkersCount);
            @__output.Write("</a></th>\n\t\t\t\t\t    <th style=\"width:145px;\"><a>");
            @__output.Write(Calvanex.AdvertsSchedule.I18N.Advert.PassUntil);
            @__output.Write("</a></th>\n\t\t\t\t    </tr>\n\t\t\t    </thead>\n\t\t\t    <tbody class=\"briefing" +
                    "-table-body\">\n\t\t\t\t    ");
            // Model.Adverts must not be null or foreach throws NullReferenceException; an empty
            // list leaves the tbody with no rows.
            foreach (var Advert in this.Model.Adverts) {
                @__output.Write("<tr>\n\t\t\t\t    \t    <td>");
                // Name and TypeName are HTML-encoded before they are written.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Advert.Name));
                @__output.Write("</td>\n\t\t\t\t    \t    <td>");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Advert.TypeName));
                @__output.Write("</td>\t\t\t\t\t\n\t\t\t\t    \t    <td>");
                @__output.Write(Advert.NotPassedYetWorkersCount);
                @__output.Write("</td>\t\t\t\t\t\n\t\t\t\t    \t    <td>");
                @__output.Write(Advert.PassUntil);
                @__output.Write("</td>\n\t\t\t\t        </tr>\n\t\t\t\t    ");
            }
            // The script runs on DOM ready, so the table plugin finds the markup written above.
            @__output.Write("</tbody>\n\t\t    </table>\n\t    </div>\n    </div>\n    <script type=\"text/javas" +
                    "cript\">$(function () { $(\'.table\').table({ grouping: false }) });</script>\t\n");
        }
        
        private void @__BuildControl__bctrl_5(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_5));
        }
        
        private void @__Render__bctrl_6(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    <div class=\"paging hidden-xs hidden-sm\">\n        <div class=\"briefing-table" +
                    "-pager\">\n            ");
            // The pager markup is written between the opening and closing divs, so this call must
            // stay between those two writes.
            Calvanex.Briefing.UI.ButtonsListExtensions.RenderStrikeAndPager(this.Html, false);
            @__output.Write("</div>\n    </div>\n");
        }
        
        private void @__BuildControl__bctrl_6(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_6));
        }
        
        protected override void FrameworkInitialize() {
            // Order matters: the base setup runs first, then the string resource pointer is set,
            // then the control tree is built, and only then are the shared file dependencies
            // attached.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(Calvanex.AdvertsSchedule.Views.Advert.IndexPage.__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(Calvanex.AdvertsSchedule.Views.Advert.IndexPage.__fileDependencies);
        }
        
        public override int GetTypeHashCode() {
            // A fixed value, so every instance of this page type reports the same hash.
            return 902521104;
        }
    }
}
