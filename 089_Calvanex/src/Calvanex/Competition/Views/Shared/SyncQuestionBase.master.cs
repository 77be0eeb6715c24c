/*
 * Nests inside Competition.master and fills five of its content regions (Js, Css, Top, Content and
 * Body) with the markup for a synchronous question screen. It also exposes four regions of its own
 * (SyncQuestionBase Js, Css, Info and Body) that child pages can fill. FrameworkInitialize runs
 * BuildControlTree, which registers one builder per parent region. When the parent instantiates a
 * region, its builder adds static markup or installs a render delegate, and where a child region
 * exists it calls CreatePlaceHolder to pull the child page's template into a new
 * ContentPlaceHolder. At render time the delegates write script and style bundles chosen by
 * Model.IsTraining and then render that placeholder, so child content follows the master's own
 * output.
 */
using System.Collections;
using System.Web;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.UI.Helpers;

namespace Calvanex.Competition.Views.Shared
{
    /// <summary>
    /// The class is typed on CompetitionViewModel so that the render delegates can read
    /// Model.IsTraining when they choose bundles and partials.
    /// </summary>
    public class SyncQuestionBaseMasterPage : Core.Mvc.CalvanexViewMasterPage<ViewModels.CompetitionViewModel>
    {
        /// <summary>
        /// Each field is assigned by its Build*Content method when the parent master instantiates
        /// the matching region, so it stays null before that.
        /// </summary>
        protected ContentPlaceHolder Calvanex_SyncQuestionBase_Js;
        protected ContentPlaceHolder Calvanex_SyncQuestionBase_Css;
        protected ContentPlaceHolder Calvanex_SyncQuestionBase_Info;
        protected ContentPlaceHolder Calvanex_Body;

        /// <summary>
        /// These fields hold the child page's content templates, and CreatePlaceHolder overwrites
        /// each one from ContentTemplates before instantiating it.
        /// </summary>
        private ITemplate jsTemplate;
        private ITemplate cssTemplate;
        private ITemplate infoTemplate;
        private ITemplate bodyTemplate;

        public SyncQuestionBaseMasterPage()
        {
            AppRelativeVirtualPath = "~/Views/Shared/SyncQuestionBase.master";
            // Only the ids registered here can be targeted by a child page's Content controls.
            // Adding a new region therefore needs an entry in this list as well as a
            // CreatePlaceHolder call.
            IList placeHolders = ContentPlaceHolders;
            placeHolders.Add("calvanex_syncquestionbase_js");
            placeHolders.Add("calvanex_syncquestionbase_css");
            placeHolders.Add("calvanex_syncquestionbase_info");
            placeHolders.Add("calvanex_body");
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// This is a direct cast: a null profile gives null, and a profile of any other type
        /// throws.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// TemplateInstance.Single makes the controls inside the template reachable as members of
        /// the page. Any value set through this property is replaced once BuildJsContent reads
        /// ContentTemplates.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_SyncQuestionBase_Js
        {
            get { return jsTemplate; }
            set { jsTemplate = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_SyncQuestionBase_Css
        {
            get { return cssTemplate; }
            set { cssTemplate = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_SyncQuestionBase_Info
        {
            get { return infoTemplate; }
            set { infoTemplate = value; }
        }

        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Body
        {
            get { return bodyTemplate; }
            set { bodyTemplate = value; }
        }

        /// <summary>
        /// Builds the control tree right after base initialisation, so the content templates are
        /// registered before the parent master instantiates its regions.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree(this);
        }

        private void BuildControlTree(SyncQuestionBaseMasterPage master)
        {
            // Makes this master a child of Competition.master, so every id passed to
            // AddContentTemplate below must be a region that master declares.
            master.MasterPageFile = "~/Views/Shared/Competition.master";
            IParserAccessor parser = master;
            // Each builder runs only when the parent master instantiates that region. The literals
            // added between the calls contain only whitespace.
            AddContentTemplate("Calvanex_Competition_Js", new CompiledTemplateBuilder(BuildJsContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Competition_Css", new CompiledTemplateBuilder(BuildCssContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Competition_Top", new CompiledTemplateBuilder(BuildTopContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Competition_Content", new CompiledTemplateBuilder(BuildMainContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(BuildBodyContent));
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }

        /// <summary>
        /// When ContentTemplates exists, the ref field is overwritten with the template stored
        /// under the id. If the child page supplies no content for that id, the field becomes null
        /// and the placeholder stays empty. When ContentTemplates is null, whatever was set through
        /// the Template_ property is used instead.
        /// </summary>
        private ContentPlaceHolder CreatePlaceHolder(string id, ref ITemplate template)
        {
            var placeHolder = new ContentPlaceHolder();
            placeHolder.TemplateControl = this;
            placeHolder.ID = id;
            if (ContentTemplates != null)
                template = (ITemplate)ContentTemplates[id];
            if (template != null)
                template.InstantiateIn(placeHolder);
            return placeHolder;
        }

        /// <summary>
        /// Adds the child's Js placeholder as the container's first child and then hands rendering
        /// over to RenderJsContent.
        /// </summary>
        private void BuildJsContent(Control container)
        {
            Calvanex_SyncQuestionBase_Js = CreatePlaceHolder("Calvanex_SyncQuestionBase_Js", ref jsTemplate);
            ((IParserAccessor)container).AddParsedSubObject(Calvanex_SyncQuestionBase_Js);
            // Once a render delegate is set, ASP.NET no longer renders the container's children by
            // itself, so the delegate has to render the placeholder explicitly.
            container.SetRenderMethodDelegate(RenderJsContent);
        }

        private void RenderJsContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/competition/sync-test/js");
            // Training mode adds the training-question bundle, and any other case adds the
            // text-question bundle. Either one comes after the shared sync-test bundle.
            Platform.RenderExtensions(Model.IsTraining
                ? "/calvanex/competition/sync-test/training-question/js"
                : "/calvanex/competition/sync-test/text-question/js");
            // Controls[0] is the placeholder added in BuildJsContent. Rendering it last puts the
            // child page's scripts after the master's bundles.
            container.Controls[0].RenderControl(output);
            output.Write("\n");
        }

        private void BuildCssContent(Control container)
        {
            Calvanex_SyncQuestionBase_Css = CreatePlaceHolder("Calvanex_SyncQuestionBase_Css", ref cssTemplate);
            ((IParserAccessor)container).AddParsedSubObject(Calvanex_SyncQuestionBase_Css);
            container.SetRenderMethodDelegate(RenderCssContent);
        }

        private void RenderCssContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/competition/test/css");
            // Only training mode adds the inline rule that places the content wrapper 20px from
            // the bottom, followed by the player stylesheet.
            if (Model.IsTraining)
            {
                output.Write("<style>\n            #competition-content-wrapper {\n                bottom: 20px;\n            }\n        </style>\n        ");
                Platform.RenderExtensions("/calvanex/competition/player/css");
            }
            // The child Css placeholder is written after the master's styles, so its rules come
            // later in the document.
            container.Controls[0].RenderControl(output);
            output.Write("\n");
        }

        /// <summary>
        /// The Top region is static markup plus the child Info placeholder, so it needs no render
        /// delegate. The question-number block is bound to questionNumberInfo, and the placeholder
        /// sits in the second column.
        /// </summary>
        private void BuildTopContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\n    <div id=\"competition-top\" class=\"row\">\n        <div class=\"col center-content\">\n            <div class=\"competition-question-number-block\">\n                <div class=\"question-number-info\">\n                    <div class=\"value\" data-bind=\"text: questionNumberInfo\"></div>\n                </div>\n            </div>\n        </div>\n        <div class=\"col\">\n            "));
            Calvanex_SyncQuestionBase_Info = CreatePlaceHolder("Calvanex_SyncQuestionBase_Info", ref infoTemplate);
            parser.AddParsedSubObject(Calvanex_SyncQuestionBase_Info);
            parser.AddParsedSubObject(new LiteralControl("\n        </div>\n    </div>\n"));
        }

        /// <summary>
        /// The Content region has no child placeholder, so child pages cannot add to it and its
        /// output comes only from RenderMainContent.
        /// </summary>
        private void BuildMainContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        private void RenderMainContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            // Training mode renders the training-question partial. Otherwise an Angular app-root
            // is opened inside #player-container, and the Angular player bundle is emitted in both
            // cases.
            if (Model.IsTraining)
            {
                Html.RenderPartial("~/Views/Shared/SyncCompetitionTrainingQuestion.ascx");
            }
            else
            {
                output.Write("<div id=\"player-container\">\n            <app-root></app-root>\n            ");
            }
            Platform.RenderExtensions("/calvanex/angular-questions-player/js");
            // Closes #player-container only in the branch that opened it, which keeps the markup
            // balanced.
            output.Write(Model.IsTraining ? "\n" : "</div>\n");
        }

        /// <summary>
        /// Writes a hidden modal containing an SVG timer and then the child Body placeholder, so
        /// any child body content follows the modal.
        /// </summary>
        private void BuildBodyContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\n    <div id=\"modal-page\" class=\"modal-lock-on\" style=\"display: none\">\n        <div>\n            <div id=\"modal-page-container\">\n                <div id=\"modal-body\" class=\"modal-body\">\n                    <span id=\"modal-message\"></span>\n                    <div id='timer-body'>\n                        <svg id='timer' viewBox=\"0 0 500 500\" preserveAspectRatio=\"none\">\n                            <circle cx=\"-60\" cy=\"250\" r=\"240\" \r\n                                    fill=\"none\" stroke=\"#808487\" stroke-width=\"8\" \r\n                                    stroke-dasharray=\"20000, 20000\" transform=\"rotate(-90,95,95)\" />\n\n                            <circle id=\"timer-circle\" \r\n                                    cx=\"-60\" cy=\"250\" r=\"240\" \r\n                                    fill=\"none\" stroke=\"#0093e1\" stroke-width=\"20\" stroke-linejoin=\"round\" stroke-linecap=\"round\"\r\n                                    stroke-dasharray=\"0, 20000\" transform=\"rotate(-90,95,95)\" />\n\n                            <circle id=\"timer-scale\" \r\n                                    cx=\"-60\" cy=\"250\" r=\"215\" \r\n                                    fill=\"none\" stroke=\"#808487\" stroke-width=\"20\" \r\n                                    transform=\"rotate(-90,95,95)\" />\n\n                            <text id=\"timer-text\" text-anchor=\"middle\" x=\"50%\" y=\"65%\" />\n                        </svg>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n    "));
            Calvanex_Body = CreatePlaceHolder("Calvanex_Body", ref bodyTemplate);
            parser.AddParsedSubObject(Calvanex_Body);
            parser.AddParsedSubObject(new LiteralControl("\n"));
        }
    }
}
