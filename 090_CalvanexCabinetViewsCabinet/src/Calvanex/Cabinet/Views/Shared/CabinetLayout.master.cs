/*
 * Lays out the cabinet pages inside the parent master
 * "~/Views/Shared/BriefingTouchWithSidebar.master" and fills nine of its regions. Four of them
 * (head, css, js, content) hold a local ContentPlaceHolder, so child views can still add to them.
 * The other five are drawn straight from the CabinetViewModelBase model. FrameworkInitialize calls
 * __BuildControlTree, which gives the parent one template builder per region. Each builder either
 * nests a local placeholder filled from the child's ContentTemplates or installs a render
 * delegate. The sidebar tabs, exit buttons, participant list and on-screen keyboard script change
 * with the model's counts, its IsAnonymous flag and a configuration flag.
 */
#pragma warning disable 1591

namespace Calvanex.Cabinet.Views.Shared {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Calvanex.Briefing;
    using Calvanex.Briefing.Configuration;
    using Calvanex.Cabinet.ViewModels;
    using Calvanex.Core.Mvc;

    public class CabinetLayoutMasterPage : CalvanexViewMasterPage<CabinetViewModelBase> {
        /// <summary>
        /// Static, so every instance shares it; FrameworkInitialize hands it to
        /// SetStringResourcePointer with offset 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all of them.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Set to true by the first constructor call; the constructor is the only place that checks
        /// it.
        /// </summary>
        private static bool @__initialized = false;
        
        /// <summary>
        /// Created anew by __BuildControl_Briefing_Head each time the control tree is built, and
        /// null before that.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Head;
        
        /// <summary>
        /// Child view's template for Briefing_Head. When ContentTemplates is non-null,
        /// __BuildControl_Briefing_Head overwrites this with the entry from ContentTemplates,
        /// replacing any value set through the property.
        /// </summary>
        private System.Web.UI.ITemplate __Template_Briefing_Head;    
    
        /// <summary>
        /// TemplateInstance.Single declares that this template is instantiated only once per page.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Head {
            get {
                return this.__Template_Briefing_Head;
            }
            set {
                this.__Template_Briefing_Head = value;
            }
        }

        /// <summary>
        ///Briefing_Css 控件。
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Css;
        
        /// <summary>
        /// Child view's template for Briefing_Css. When ContentTemplates exists,
        /// __BuildControl_Briefing_Css replaces it with the ContentTemplates entry.
        /// </summary>
        private System.Web.UI.ITemplate __Template_Briefing_Css;    
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Css {
            get {
                return this.__Template_Briefing_Css;
            }
            set {
                this.__Template_Briefing_Css = value;
            }
        }

        /// <summary>
        ///Briefing_Js 控件。
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Js;
        
        /// <summary>
        /// Child view's template for Briefing_Js. When ContentTemplates exists,
        /// __BuildControl_Briefing_Js replaces it with the ContentTemplates entry.
        /// </summary>
        private System.Web.UI.ITemplate __Template_Briefing_Js;    
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Js {
            get {
                return this.__Template_Briefing_Js;
            }
            set {
                this.__Template_Briefing_Js = value;
            }
        }

        /// <summary>
        ///Briefing_Content 控件。
        ///</summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Content;
        
        /// <summary>
        /// Child view's template for Briefing_Content. When ContentTemplates exists,
        /// __BuildControl_Briefing_Content replaces it with the ContentTemplates entry.
        /// </summary>
        private System.Web.UI.ITemplate __Template_Briefing_Content;    
    
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Content {
            get {
                return this.__Template_Briefing_Content;
            }
            set {
                this.__Template_Briefing_Content = value;
            }
        }

        /// <summary>
        ///CabinetLayoutMasterPage 的具体化类。
        ///</summary>
        public CabinetLayoutMasterPage() {
            // App-relative path of the markup this class stands for; the page framework resolves
            // "~" URLs against it.
            this.AppRelativeVirtualPath = "~/Views/Shared/CabinetLayout.master";
            if ((global::Calvanex.Cabinet.Views.Shared.CabinetLayoutMasterPage.@__initialized == false)) {
                global::Calvanex.Cabinet.Views.Shared.CabinetLayoutMasterPage.@__initialized = true;
            }
            // Lower-case IDs of the four placeholders this master offers to its own child views.
            // The other five regions it fills get no entry here.
            this.ContentPlaceHolders.Add("briefing_head");
            this.ContentPlaceHolders.Add("briefing_css");
            this.ContentPlaceHolders.Add("briefing_js");
            this.ContentPlaceHolders.Add("briefing_content");
        }
        
        #region 自动挂接的事件处理程序
        /// <summary>
        /// Reads and writes the static __autoHandlers, so the value is shared by all instances
        /// instead of being held per page.
        /// </summary>
        [global::System.ObsoleteAttribute("ASP.NET will remove this property in a future release.")]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Cabinet.Views.Shared.CabinetLayoutMasterPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Cabinet.Views.Shared.CabinetLayoutMasterPage.@__autoHandlers = value;
            }
        }
        #endregion
        
        /// <summary>
        ///Control CabinetLayoutMasterPage 的应用程序对象。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Control CabinetLayoutMasterPage 的配置文件。
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast, so it throws InvalidCastException if the profile in the context is
                // not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Wires this master into its parent. MasterPageFile is set before any content is
        /// registered. Each AddContentTemplate key must match a placeholder ID in the parent
        /// master. The builders are not run here; they run when the parent instantiates its
        /// regions. The LiteralControls hold only the newline text found between the content
        /// blocks.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Cabinet.Views.Shared.CabinetLayoutMasterPage @__ctrl) {
            @__ctrl.MasterPageFile = "~/Views/Shared/BriefingTouchWithSidebar.master";
            @__ctrl.AddContentTemplate("Briefing_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_26)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_27)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_28)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // No local placeholder is built for the sidebar, so a child view cannot add anything
            // to this region; __Render__bctrl_29 draws it entirely.
            @__ctrl.AddContentTemplate("Briefing_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_29)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Briefing_SidebarFooter", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_30)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_31)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_32)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Briefing_BottomPanel", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_33)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            @__ctrl.AddContentTemplate("Briefing_SidebarBottom", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_34)));
        }
        
        /// <summary>
        /// Fills the parent's Briefing_Head region. The local placeholder is built first, which
        /// also sets the Briefing_Head field. The field is then added between two whitespace
        /// literals.
        /// </summary>
        private void @__BuildControl__bctrl_26(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
            this.@__BuildControl_Briefing_Head();
            @__parser.AddParsedSubObject(this.Briefing_Head);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Creates the Briefing_Head placeholder and stores it in its field. TemplateControl is set
        /// to this master, and the child's template is instantiated inside. If the child supplied
        /// none, the placeholder stays empty.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Head() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Head = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Head";
            // ContentTemplates is null when no child view supplied content. In that case the
            // template field keeps whatever was assigned through Template_Briefing_Head.
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Head"]));
            }
            if ((this.__Template_Briefing_Head != null)) {
                this.__Template_Briefing_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        private void @__BuildControl__bctrl_27(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The two fixed stylesheet links are written before the Briefing_Css placeholder. That
            // way, stylesheets a child view adds come later in the page and can override rules of
            // equal specificity.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <link rel=\"stylesheet\" href=\"/Content/briefing-cabinet.css\" type=\"text/css\"/>\n    <link rel=\"stylesheet\" href=\"/Content/briefing-cabinet.overrides.css\" type=\"text/css\"/>\n\n    "));
            this.@__BuildControl_Briefing_Css();
            @__parser.AddParsedSubObject(this.Briefing_Css);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Same build steps as __BuildControl_Briefing_Head, for the Briefing_Css region and its
        /// template.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Css() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Css"]));
            }
            if ((this.__Template_Briefing_Css != null)) {
                this.__Template_Briefing_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Draws the parent's Briefing_Js region. It writes fixed media-query CSS, then extra pager
        /// CSS for anonymous users only, and then renders the Briefing_Js placeholder. A render
        /// delegate is installed on the container, so its children are drawn only where this method
        /// renders them.
        /// </summary>
        private void @__Render__bctrl_28(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <style type=\"text/css\">\n        @media (max-width: 992px) {\n            .panel { display: none }\n        }\n        @media (min-width: 992px) {\n            #content {\n                border-top-left-radius: 0;\n            }\n        }\n        @media only screen and (max-width: 991px) {\n            body {\n                background-image: none;\n            }\n            .qrcode-container {\n                width: 60px;\n            }\n            .qrcode-icon, .qrcode-icon-disabled {\n                height: 62px;\n            }\n            #sidebar #desktop-sidebar.sidebar-table-footer-group {\n                display: none;\n            }\n            #briefing-content {\n                height: inherit;\n            }\n            #content {\n                padding: 30px 20px 20px 20px;\n                margin-top: 6px;\n            }\n            #sidebar .tab {\n                height: 48px;\n                text-align: left;\n                border-radius: 8px;\n                margin-bottom: 4px;\n            }\n            #sidebar .tab-inner-wrapper {\n                white-space: nowrap;\n                padding: 10px;\n            }\n            #sidebar .tab-inner-wrapper div {\n                font-size: 12px;\n                font-weight: 500;\n                font-style: normal;\n                line-height: normal;\n                letter-spacing: normal;\n                display: inline-block;\n            }\n            #sidebar .tab-inner-wrapper div.tip {\n                padding-left: 3px;\n            }\n            .sidebar-footer form .briefing-button {\n                height: 59px;\n            }\n            .briefing-button {\n                padding: 7px 7px 6px 6px;\n            }\n            #items .briefing-button {\n                min-height: 89px;\n                margin-top: 10px;\n                height: initial;\n            }\n            #items .briefing-button-text {\n                min-height: 89px;\n                font-size: 16px;\n                font-weight: 500;\n                font-style: normal;\n                line-height: normal;\n                letter-spacing: normal;\n                display: flex;\n                justify-content: center;\n                align-items: center;\n                padding-top: 10px;\n                padding-bottom: 10px;\n            }\n            #mobile-sidebar {\n                display: block;\n                margin-top: 20px;\n            }\n            #mobile-sidebar .sidebar-footer {\n                padding-bottom: 10px;\n            }\n            #mobile-sidebar .briefing-button-text {\n                font-size: 12px;\n                font-weight: bold;\n                font-style: normal;\n                line-height: normal;\n                letter-spacing: normal;\n                color: #343233;\n            }\n            #mobile-sidebar .briefing-button {\n                height: 59px;\n            }\n        }\n    </style>\n    ");
            if (base.Model.IsAnonymous)
            {
                __output.Write("<style type=\"text/css\">\n            .button-select-list .pager .current { padding-top: 15px; }\n\n            .button-select-list .pager .pager-button-backward,\n            .button-select-list .pager .pager-button-forward {\n                position: relative;\n                z-index: 2000;\n            }\n        </style>\n    ");
            }
            // Controls[0] is the Briefing_Js placeholder, the only child __BuildControl__bctrl_28
            // adds. Adding another child ahead of it would change what renders here.
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// The placeholder must be built and added before the delegate is set, because
        /// __Render__bctrl_28 reaches it as Controls[0].
        /// </summary>
        private void @__BuildControl__bctrl_28(System.Web.UI.Control @__ctrl) {
            this.@__BuildControl_Briefing_Js();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(this.Briefing_Js);
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_28);
        }
        
        /// <summary>
        /// Same build steps as __BuildControl_Briefing_Head, for the Briefing_Js region and its
        /// template.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Js() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Js"]));
            }
            if ((this.__Template_Briefing_Js != null)) {
                this.__Template_Briefing_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Draws the sidebar tabs. Each tab appears only when its count is positive and links to a
        /// Cabinet action with the session ID. A tab is marked active when Model.ActiveTab matches
        /// its value. tabsCount counts the tabs drawn.
        /// </summary>
        private void @__Render__bctrl_29(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            int tabsCount = 0;
            // Scheduled and unscheduled briefings share one tab and its label shows their sum. For
            // example, BriefingsCount 2 and UnscheduledBriefingsCount 1 give one tab labelled "3
            // шт.".
            if (base.Model.BriefingsCount > 0 || base.Model.UnscheduledBriefingsCount > 0)
            {
                tabsCount++;
                Calvanex.Briefing.UI.TabExtensions.Tab(base.Html, base.Model.ActiveTab == global::Calvanex.Cabinet.ViewModels.ActiveTab.Briefing, "Инструктажи", string.Format("{0} шт.", base.Model.BriefingsCount + base.Model.UnscheduledBriefingsCount), base.Url.Action("Briefings", "Cabinet", new
                {
                    sessionID = base.Model.SessionId
                }));
            }
            
            if (base.Model.IncidentsCount > 0)
            {
                tabsCount++;
                Calvanex.Briefing.UI.TabExtensions.Tab(base.Html, base.Model.ActiveTab == global::Calvanex.Cabinet.ViewModels.ActiveTab.Event, "Происшествия", string.Format("{0} шт.", base.Model.IncidentsCount), base.Url.Action("Incidents", "Cabinet", new
                {
                    sessionID = base.Model.SessionId
                }));
            }
            
            if (base.Model.InstructionsCount > 0)
            {
                tabsCount++;
                Calvanex.Briefing.UI.TabExtensions.Tab(base.Html, base.Model.ActiveTab == global::Calvanex.Cabinet.ViewModels.ActiveTab.AdditionalInstructions, "Дополнительные инструкции", string.Format("{0} шт.", base.Model.InstructionsCount), base.Url.Action("Instructions", "Cabinet", new
                {
                    sessionID = base.Model.SessionId
                }));
            }
            
            if (base.Model.DocumentsCount > 0)
            {
                tabsCount++;
                Calvanex.Briefing.UI.TabExtensions.Tab(base.Html, base.Model.ActiveTab == global::Calvanex.Cabinet.ViewModels.ActiveTab.AdministrativeDocument, "Распорядительные документы", string.Format("{0} шт.", base.Model.DocumentsCount), base.Url.Action("Documents", "Cabinet", new
                {
                    sessionID = base.Model.SessionId
                }));
            }

            // The configuration object is created on every render of the sidebar.
            var config = new BriefingReadonlyXmlConfig();
            if (config.EnableCalvanexOKSIntegration)
            {
                // Anonymous users see the exams tab even with no exams. For example, IsAnonymous
                // with ExamsCount 0 gives a tab whose count label is the empty string.
                if (base.Model.IsAnonymous || base.Model.ExamsCount > 0)
                {
                    string examsCountString = string.Empty;
                    if (base.Model.ExamsCount > 0)
                    {
                        examsCountString = string.Format("{0} шт.", base.Model.ExamsCount);
                    }
                    tabsCount++;
                    Calvanex.Briefing.UI.TabExtensions.Tab(base.Html, base.Model.ActiveTab == global::Calvanex.Cabinet.ViewModels.ActiveTab.Test, "Проверка знаний", examsCountString, base.Url.Action("Exams", "Cabinet", new
                        {
                            sessionID = base.Model.SessionId
                        }));
                }
            }

            // At most five tabs can be drawn above (briefings, incidents, instructions, documents,
            // exams). So the taller 145px tab style applies only when all five are shown.
            if (tabsCount >= 5)
            {
                __output.Write("<style>.tab { height: 145px; }</style>\n    ");
            }
        }
        
        private void @__BuildControl__bctrl_29(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_29);
        }
        
        /// <summary>
        /// Draws the sidebar footer: an exit button to Splash/Index through the "Default" route,
        /// then, for non-anonymous users only, the ParticipantsList child action of Cabinet with
        /// the session ID.
        /// </summary>
        private void @__Render__bctrl_30(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            Calvanex.Briefing.UI.ButtonExtensions.BriefingButton(base.Html, "Выход", base.Url.RouteUrl("Default", new
            {
                controller = "Splash",
                action = "Index"
            }), new
            {
                @class = "sidebar-system-button"
            });
            
            
            
            
            if (!base.Model.IsAnonymous)
            {
                System.Web.Mvc.Html.ChildActionExtensions.RenderAction(base.Html, "ParticipantsList", "Cabinet", new
                {
                    sessionID = base.Model.SessionId
                });
            }
            
        }
        
        private void @__BuildControl__bctrl_30(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_30);
        }
        
        /// <summary>
        /// Fills the parent's Briefing_Content region with the local Briefing_Content placeholder,
        /// surrounded by whitespace literals.
        /// </summary>
        private void @__BuildControl__bctrl_31(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.@__BuildControl_Briefing_Content();
            @__parser.AddParsedSubObject(this.Briefing_Content);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        }
        
        /// <summary>
        /// Same build steps as __BuildControl_Briefing_Head, for the Briefing_Content region and
        /// its template.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Content() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Briefing_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Content"]));
            }
            if ((this.__Template_Briefing_Content != null)) {
                this.__Template_Briefing_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Draws the content footer by passing true to RenderStrikeAndPager; no model data is used
        /// here.
        /// </summary>
        private void @__Render__bctrl_32(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            Calvanex.Briefing.UI.ButtonsListExtensions.RenderStrikeAndPager(base.Html, true);
        }
        
        private void @__BuildControl__bctrl_32(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_32);
        }
        
        /// <summary>
        /// Draws the bottom panel for anonymous users only: the KeyboardPanel partial plus a
        /// script. The script's onFilter posts the session ID and the typed text to the URL in the
        /// data-url attribute of #items. It replaces the contents of #items with the returned HTML
        /// and then calls LoadCarousel.
        /// </summary>
        private void @__Render__bctrl_33(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            
            
            if ((this.Model.IsAnonymous))
            {
                System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "KeyboardPanel");
                __output.Write("<script type=\"text/javascript\">\n            KeyboardPanel.onFilter = function(val) {\n                $.post($(\"#items\").data(\"url\"), { sessionId: ");
                // The session ID is written into the script's object literal without quotes.
                __output.Write(base.Model.SessionId);
                __output.Write(", search: val }, function(html) {\n                    var items = $(\"#items\").html(\"\");\n                    items.html(html);\n                    $.isFunction(LoadCarousel) && LoadCarousel();\n                });\n            }\n        </script>\n    ");
            }
            
        }
        
        private void @__BuildControl__bctrl_33(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_33);
        }
        
        /// <summary>
        /// Draws the sidebar bottom region: the same exit button as the footer, but without the
        /// participant list and with no model-dependent branches.
        /// </summary>
        private void @__Render__bctrl_34(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t    ");
            Calvanex.Briefing.UI.ButtonExtensions.BriefingButton(base.Html, "Выход", base.Url.RouteUrl("Default", new
            {
                controller = "Splash",
                action = "Index"
            }), new
            {
                @class = "sidebar-system-button"
            });
            
        }
        
        private void @__BuildControl__bctrl_34(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__bctrl_34);
        }
        
        /// <summary>
        /// base.FrameworkInitialize runs first. Then the shared string resource is attached, since
        /// the literal controls may draw from it, and then the control tree is built.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Cabinet.Views.Shared.CabinetLayoutMasterPage.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
