/*
 * Renders the exam preparation page inside the TestLayout master page. It greets the worker by
 * name and professions, shows the captured evidence photo or a placeholder, and offers a form that
 * starts the exam, plus cancel buttons that lead back to the cabinet's briefings list. On each
 * instance, FrameworkInitialize calls BuildContentTypes, which registers one template builder per
 * master placeholder. Each builder either attaches a render delegate that writes HTML from the
 * ExamViewModelBase model at render time, or adds a fixed literal. The file dependency list sits
 * in static fields: the first constructed instance computes it and every later instance reuses it.
 */
namespace Calvanex.Test.Views.Exam {
    
    
    /// <summary>
    ///PreparePage
    ///</summary>
    public class PreparePage : System.Web.Mvc.ViewPage<Calvanex.Test.ViewModels.ExamViewModelBase>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list covering the master page and this page. The first constructor
        /// fills it, and FrameworkInitialize attaches it to every instance.
        /// </summary>
        private static object __fileDependencies;
        
        private static int __autoHandlers;
        
        /// <summary>
        /// Shared by all instances of the page and never reset, so the dependency list is built at
        /// most once per application domain.
        /// </summary>
        private static bool __initialized = false;
        
        /// <summary>
        ///PreparePage Constructor
        ///</summary>
        public PreparePage() {
            this.AppRelativeVirtualPath = "~/Views/Exam/Prepare.aspx";
            // Only the first instance builds the dependency array; later constructors skip
            // straight past this block and rely on the static value.
            if (!__initialized) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/TestLayout.master";
                dependencies[1] = "~/Views/Exam/Prepare.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        ///ApplicationInstance auto-generated property.
        ///</summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Profile auto-generated property.
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///BuildContentTypes method.
        ///</summary>
        private void BuildContentTypes() {
            // The four template names registered below must match content placeholders declared in
            // this master page.
            this.MasterPageFile = "/Views/Shared/TestLayout.master";
            this.InitializeCulture();
            this.AddContentTemplate("Briefing_SidebarFooter", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_3));
            System.Web.UI.IParserAccessor __parser = this;
            // Whitespace literals between the content blocks are kept as parsed children of the
            // page.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_4));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_5));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_6));
        }
        
        /// <summary>
        /// Sidebar footer: writes a cancel button that points to the Briefings action of the
        /// Cabinet controller in the Briefing area, passing the current login session id as the
        /// Attempt route value.
        /// </summary>
        private void __Render__bctrl_3(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n");
            Calvanex.Briefing.UI.ButtonExtensions.BriefingButton(((System.Web.Mvc.HtmlHelper)(this.Html)), "Отмена", this.Url.Action("Briefings", "Cabinet", new { Area = "Briefing", Attempt = this.Model.Login.Session.Id }), new { @class = "sidebar-system-button" });
        }

        private void __BuildControl__bctrl_3(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_3);
        }

        /// <summary>
        /// Main content: a heading with the worker and their professions, then the evidence photo
        /// area.
        /// </summary>
        private void __Render__bctrl_4(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <div class=\"col-md-12\">\n        <h1 style=\"margin-bottom: 0\">");
            // Encodes the string form of the Worker object itself, so the text shown is whatever
            // that type's ToString returns.
            __output.Write(this.Html.Encode(this.Model.Login.Worker));
            __output.Write(", подготовьтесь к ответу на вопросы</h1>\n\t    <h2 style=\"margin-bottom: 2" +
                    "0px;\">");
            // Professions are joined with ", " before encoding. For example, ["Welder", "Fitter"]
            // becomes "Welder, Fitter", and an empty list leaves the subheading empty.
            __output.Write(System.Web.HttpUtility.HtmlEncode(string.Join(", ", this.Model.Login.Worker.Professions)));
            __output.Write("</h2>\t\n\t</div>\n\t\n    <div class=\"col-md-12\">\n        <div class=\"auth" +
                    "-photo-container\">\n            <div id=\"auth-evidence\">\n                 ");
            // Evidence is appended to the /!/evidence/ path as the image source. A null or empty
            // value shows the no-camera placeholder div instead.
            if ((string.IsNullOrEmpty(this.Model.Login.Evidence) != true)) {
                __output.Write("<img src=\"/!/evidence/");
                // Attribute-encoded because the value is written inside the quoted src attribute.
                __output.Write(System.Web.HttpUtility.HtmlAttributeEncode(this.Model.Login.Evidence));
                __output.Write("\" style=\"border: solid 1px #858786;\"/>\t\t\n                ");
            }
            else {
                __output.Write("<div class=\"no-camera-picture\"></div>\n                ");
            }
            __output.Write("</div>\n        </div>\n    </div>\n");
        }

        private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_4);
        }

        /// <summary>
        /// Content footer: a bottom menu that holds a POST form to the Begin action of the Exam
        /// controller, followed by a second cancel button inside .mobile-block.
        /// </summary>
        private void __Render__bctrl_5(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <hr class=\"strike fullsize-strike\" />\n\n    ");
            Calvanex.Briefing.UI.BottomMenuExtensions.BottomMenu<Calvanex.Test.ViewModels.ExamViewModelBase>(this.Html, delegate(System.Web.Mvc.HtmlHelper<Calvanex.Test.ViewModels.ExamViewModelBase> __macro_html) {
                Calvanex.Briefing.UI.BottomMenuExtensions.MenuForm(__macro_html, "Begin", "Exam", System.Web.Mvc.FormMethod.Post, delegate() {
                    // These five hidden fields are the form values the Begin action receives.
                    // Renaming any key changes what gets posted.
                    Calvanex.Briefing.UI.BottomMenuExtensions.RenderHidden(__macro_html, "SessionId", this.Model.Login.Session.Id);
                    Calvanex.Briefing.UI.BottomMenuExtensions.RenderHidden(__macro_html, "BriefingId", this.Model.Briefing.Id);
                    Calvanex.Briefing.UI.BottomMenuExtensions.RenderHidden(__macro_html, "LoginId", this.Model.Login.Id);
                    Calvanex.Briefing.UI.BottomMenuExtensions.RenderHidden(__macro_html, "IsUnscheduled", this.Model.IsUnscheduled);
                    Calvanex.Briefing.UI.BottomMenuExtensions.RenderHidden(__macro_html, "BriefingType", this.Model.BriefingType);
                    Calvanex.Briefing.UI.ButtonExtensions.BriefingSubmit(__macro_html, "Начать", new { type = "submit", @class = "briefing-button-content" });
                });
            });
            __output.Write("<div class=\"mobile-block\">\n\t\t<hr class=\"strike\" />\n\t\t");
            // Repeats the sidebar cancel link. The Css template hides the desktop sidebar footer
            // below 991px and shows .mobile-block only there, so exactly one cancel button is
            // visible at each width.
            Calvanex.Briefing.UI.ButtonExtensions.BriefingButton(((System.Web.Mvc.HtmlHelper)(this.Html)), "Отмена", this.Url.Action("Briefings", "Cabinet", new {
                        Area = "Briefing",
                        Attempt = this.Model.Login.Session.Id}), new {@class = "sidebar-system-button"});
            __output.Write("</div>\n");
        }

        private void __BuildControl__bctrl_5(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_5);
        }

        /// <summary>
        /// The Css template holds no model values, so it is added as a single literal rather than
        /// through a render delegate.
        /// </summary>
        private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Below 991px wide, this hides the desktop sidebar footer and the full-size rule and
            // shows the mobile blocks. It also stretches the evidence image to fill the photo
            // container, sized to the viewport width minus 70px and 386px high.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<style type=\"text/css\">\n\t\t.briefing-button-content { \n\t\t\twidth:" +
                        " 250px; \n\t\t}\n\n\t\t.mobile-block {\n\t\t\tdisplay: none;\n\t\t}\n\t\n\t\t@m" +
                        "edia only screen and (max-width: 991px) {\n\t\t\t#sidebar #desktop-sidebar.sidebar" +
                        "-table-footer-group {\n\t\t\t\tdisplay: none;\n\t\t\t}\n\n\t\t\t#mobile-sidebar {\n" +
                        "\t\t\t\tdisplay: block;\n\t\t\t}\n\n\t\t\t#auth-evidence {\n\t\t\t\twidth: 100% !important;" +
                        "\n\t\t\t\theight: 100% !important;\n\t\t\t}\n\n\t\t\t#player-container {\n\t\t\t\theight: aut" +
                        "o;\n\t\t\t}\n\n\t\t\t#auth-evidence img {\n\t\t\t\twidth: 100% !important;\n\t\t\t\theig" +
                        "ht: 100% !important;\n\t\t\t\tobject-fit: contain;\n\t\t\t}\n\n\t\t\t.briefing-button-co" +
                        "ntent { \n\t\t\t\twidth: auto;\n\t\t\t}\n\n\t\t\t.fullsize-strike {\n\t\t\t\tdisplay: none;" +
                        "\n\t\t\t}\n\n\t\t\t.mobile-block {\n\t\t\t\tdisplay: block;\n\t\t\t}\n\n\t\t\t.auth-photo-co" +
                        "ntainer {\n\t\t\t\twidth: calc(100vw - 70px);\n\t\t\t\theight: 386px;\n\t\t\t}\n\n\t\t\t#bott" +
                        "om-menu .briefing-button {\n\t\t\t\twidth: 100%;\n\t\t\t\tmargin: 0;\n\t\t\t}\n\n\t\t\t.conte" +
                        "nt-footer .footer-buttons {\n                margin-top: 10px;\n            }\n" +
                        "\n            .footer-buttons .briefing-button {\n                height: 59px;" +
                        "\n            }\n\n\t\t\t#bottom-menu {\n\t\t\t\tpadding-top: 10px;\n\t\t\t}\n\n\t\t\t.brief" +
                        "ing-button {\n                padding: 7px;\n            }\n\n\t\t\t.footer-buttons {" +
                        "\n\t\t\t\tpadding-top: 10px;\n\t\t\t}\n\n\t\t\t.col-md-12 {\n\t\t\t\tpadding: 0;\n\t\t\t}\n\t\t" +
                        "}\n\t</style>\n"));
        }

        /// <summary>
        /// Base initialization runs first, then the content templates are registered, then the
        /// shared dependency list from the static field is attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.BuildContentTypes();
            this.AddWrappedFileDependencies(__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed constant, identical for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1021183590;
        }
    }
}
