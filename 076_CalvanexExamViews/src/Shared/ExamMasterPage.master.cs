/*
 * Provides the exam layout as a nested master page. It fills the regions of
 * SimpleLayoutExam.master and, inside most of them, opens a content placeholder of its own for
 * exam pages to fill. The constructor registers six placeholder IDs that child pages may target.
 * FrameworkInitialize builds the control tree: it sets the outer master and adds one content
 * template per outer region. When the outer layout instantiates a template, the matching
 * __BuildControl_ method creates the inner placeholder and fills it with the child page's template
 * for that ID. The head region sets the page title, and the script region renders registered
 * extension scripts ahead of the child page's own scripts.
 */
namespace Calvanex.Exam.Views.Shared
{
    using System;
	using System.Linq;
	using System.Web;
    using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.UI;
	using System.Web.UI.WebControls;
    using Calvanex.UI.Helpers;

    /// <summary>
    /// Calvanex.Exam.Views.Shared.ExamMasterPage
    /// </summary>
    public class ExamMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage<Calvanex.Web.Controllers.ViewModels.TestViewModel>
    {
        /// <summary>
        /// Returns the current HttpContext's application instance on every read.
        /// </summary>
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        /// <summary>
        /// Each Template_ property receives the child page's template for the matching placeholder
        /// when its __BuildControl_ method runs. Single instancing means each template is
        /// instantiated at most once.
        /// </summary>
        [TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Exam_Js { get; set; }
        [TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Exam_Css { get; set; }
        [TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Exam_Status { get; set; }
        [TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Exam_Ticket_Number { get; set; }
        [TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Exam_Questions_Numbers_List { get; set; }
        [TemplateContainer(typeof(MasterPage)), TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_Exam_Content { get; set; }

		/// <summary>
		/// Each field is null until the outer layout instantiates the matching content template,
		/// which calls the __BuildControl_ method that assigns it.
		/// </summary>
		protected ContentPlaceHolder Calvanex_Exam_Js;
		protected ContentPlaceHolder Calvanex_Exam_Css;
		protected ContentPlaceHolder Calvanex_Exam_Status;
		protected ContentPlaceHolder Calvanex_Exam_Ticket_Number;
		protected ContentPlaceHolder Calvanex_Exam_Questions_Numbers_List;
		protected ContentPlaceHolder Calvanex_Exam_Content;

        /// <summary>
        /// Casts Context.Profile to DefaultProfile on each access.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

        /// <summary>
        /// Sets the view path and lists the placeholders that content pages nested under this
        /// master may fill.
        /// </summary>
        public ExamMasterPage()
        {
            AppRelativeVirtualPath = "~/Views/Shared/Exam.master";
            if (!__initialized)
            {
                __initialized = true;
            }

            // The IDs are registered in lower case. A child page's Content control can only target
            // a placeholder listed here, so a new placeholder needs both an entry here and a
            // matching __BuildControl_ method.
            ContentPlaceHolders.Add("calvanex_exam_js");
            ContentPlaceHolders.Add("calvanex_exam_css");
            ContentPlaceHolders.Add("calvanex_exam_status");
            ContentPlaceHolders.Add("calvanex_exam_ticket_number");
            ContentPlaceHolders.Add("calvanex_exam_questions_numbers_list");
            ContentPlaceHolders.Add("calvanex_exam_content");
        }

        /// <summary>
        /// Backed by a static field, so every instance shares the same value.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }

        /// <summary>
        /// Runs once per instance, from FrameworkInitialize. Each outer region gets a template, and
        /// every template except the head one creates an inner placeholder and adds it to the outer
        /// region as a child. A region name that does not exist in the outer layout would not match
        /// any placeholder there.
        /// </summary>
        private void __BuildControlTree(ExamMasterPage __page)
        {
            // This page is nested in SimpleLayoutExam.master. Each AddContentTemplate fills one of
            // that layout's regions and exposes an inner placeholder. Ticket number goes to
            // Calvanex_Navigation, and the question number list goes to Calvanex_Sidebar.
            __page.MasterPageFile = "~/Views/Shared/SimpleLayoutExam.master";
            // LINE: 59
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(delegate(Control __ctrl) {
                // The head template has no children. Its render delegate writes whitespace and
                // sets Page.Title to the localized exam title each time the region renders.
                __ctrl.SetRenderMethodDelegate(new RenderMethod(delegate(HtmlTextWriter __output, Control parameterContainer) {
                    __output.Write("\n    ");
#line 61 "d:\projects\calvanex\main_v5\calvanex.exam\views\Shared\Exam.master"
                this.Page.Title = I18N.Calvanex.Exam.ExamTitle;
#line default
#line hidden
                }
                    ));
            }
            ));
            // The page-level literals are only the whitespace between content regions.
            IParserAccessor __pageParser = ((IParserAccessor)(__page));
            __pageParser.AddParsedSubObject(new LiteralControl("\n\n"));
            // LINE: 64
            AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(delegate(Control __ctrl) {
                // Here the render delegate decides the output. The child placeholder appears only
                // where the delegate renders it, which is after the extension scripts.
                __ctrl.SetRenderMethodDelegate(new RenderMethod(delegate(HtmlTextWriter __output, Control parameterContainer) {
                    __output.Write("\n     ");
#line 65 "d:\projects\calvanex\main_v5\calvanex.exam\views\Shared\Exam.master"
                    // Scripts from extensions registered under "/calvanex/exam/js" are rendered
                    // before the child page's own scripts.
                    Platform.RenderExtensions("/calvanex/exam/js");
#line default
#line hidden
                    // Controls[0] is Calvanex_Exam_Js, the only child the builder adds. Adding any
                    // control before it would change what this index renders.
                    parameterContainer.Controls[0].RenderControl(__output);
                    __output.Write("\n");
                }
                ));
                // The placeholder is built and added as a child when the template is instantiated.
                // The delegate above reaches it only later, at render time.
                __BuildControl_Calvanex_Exam_Js();
                IParserAccessor __parser = ((IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(Calvanex_Exam_Js);
            }
            ));
            __pageParser.AddParsedSubObject(new LiteralControl("\n\n"));
            // LINE: 70
            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(delegate(Control __ctrl) {
                // The CSS region has no render delegate, so its children render in the order
                // added: whitespace, the Calvanex_Exam_Css placeholder, then whitespace.
                IParserAccessor __parser = ((IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new LiteralControl("\n    "));
                __BuildControl_Calvanex_Exam_Css();
                __parser.AddParsedSubObject(Calvanex_Exam_Css);
                __parser.AddParsedSubObject(new LiteralControl("\n"));
            }
            ));
            __pageParser.AddParsedSubObject(new LiteralControl("\n\n"));
            // LINE: 72
            AddContentTemplate("Calvanex_Status", new CompiledTemplateBuilder(delegate(Control __ctrl) {
                // Same pattern as the CSS region, carrying the status placeholder.
                IParserAccessor __parser = ((IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new LiteralControl("\n    "));
                __BuildControl_Calvanex_Exam_Status();
                __parser.AddParsedSubObject(Calvanex_Exam_Status);
                __parser.AddParsedSubObject(new LiteralControl("\n"));
            }
            ));
            __pageParser.AddParsedSubObject(new LiteralControl("\n\n"));
            // LINE: 77
            AddContentTemplate("Calvanex_Navigation", new CompiledTemplateBuilder(delegate(Control __ctrl) {
                // The ticket-number placeholder goes into the outer layout's navigation region.
                IParserAccessor __parser = ((IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new LiteralControl("\n    "));
                __BuildControl_Calvanex_Exam_Ticket_Number();
                __parser.AddParsedSubObject(Calvanex_Exam_Ticket_Number);
                __parser.AddParsedSubObject(new LiteralControl("\n"));
            }
            ));
            __pageParser.AddParsedSubObject(new LiteralControl("\n\n"));
            // LINE: 84
            AddContentTemplate("Calvanex_Sidebar", new CompiledTemplateBuilder(delegate(Control __ctrl) {
                // The question number list is placed in the outer layout's sidebar region.
                IParserAccessor __parser = ((IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new LiteralControl("\n    "));
                __BuildControl_Calvanex_Exam_Questions_Numbers_List();
                __parser.AddParsedSubObject(Calvanex_Exam_Questions_Numbers_List);
                __parser.AddParsedSubObject(new LiteralControl("\n"));
            }
            ));
            __pageParser.AddParsedSubObject(new LiteralControl("\n\n"));
            // LINE: 88
            AddContentTemplate("Calvanex_Content", new CompiledTemplateBuilder(delegate(Control __ctrl) {
                // The main exam content placeholder fills the outer Calvanex_Content region.
                IParserAccessor __parser = ((IParserAccessor)(__ctrl));
                __parser.AddParsedSubObject(new LiteralControl("\n    "));
                __BuildControl_Calvanex_Exam_Content();
                __parser.AddParsedSubObject(Calvanex_Exam_Content);
                __parser.AddParsedSubObject(new LiteralControl("\n"));
            }
            ));
        }

        /// <summary>
        /// Creates the script placeholder and records it in the field. It then looks up the child
        /// page's template under the exact ID "Calvanex_Exam_Js" and instantiates it inside the
        /// placeholder. If the child page supplies nothing, the lookup yields null and the
        /// placeholder stays empty.
        /// </summary>
        private ContentPlaceHolder __BuildControl_Calvanex_Exam_Js()
        {
            ContentPlaceHolder __ctrl = new ContentPlaceHolder();
            this.Calvanex_Exam_Js = __ctrl;
            // Sets this master as the placeholder's template control, so controls instantiated
            // into it belong to this master's scope.
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Exam_Js";
            if (ContentTemplates != null) {
                // When ContentTemplates exists, this assignment replaces any earlier value of the
                // property, even with null for a missing key.
                this.Template_Calvanex_Exam_Js = ((ITemplate)(ContentTemplates["Calvanex_Exam_Js"]));
            }
            if (Template_Calvanex_Exam_Js != null) {
                Template_Calvanex_Exam_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Same steps as the script placeholder, for the ID "Calvanex_Exam_Css".
        /// </summary>
        private ContentPlaceHolder __BuildControl_Calvanex_Exam_Css()
        {
            ContentPlaceHolder __ctrl = new ContentPlaceHolder();
            this.Calvanex_Exam_Css = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Exam_Css";
            if (ContentTemplates != null) {
                this.Template_Calvanex_Exam_Css = ((ITemplate)(ContentTemplates["Calvanex_Exam_Css"]));
            }
            if (Template_Calvanex_Exam_Css != null) {
                Template_Calvanex_Exam_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Builds the status placeholder. It stays empty when the child page has no content for
        /// "Calvanex_Exam_Status".
        /// </summary>
        private ContentPlaceHolder __BuildControl_Calvanex_Exam_Status()
        {
            ContentPlaceHolder __ctrl = new ContentPlaceHolder();
            this.Calvanex_Exam_Status = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Exam_Status";
            if (ContentTemplates != null) {
                this.Template_Calvanex_Exam_Status = ((ITemplate)(ContentTemplates["Calvanex_Exam_Status"]));
            }
            if (Template_Calvanex_Exam_Status != null) {
                Template_Calvanex_Exam_Status.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Builds the ticket-number placeholder, which the navigation-region template nests in the
        /// outer layout.
        /// </summary>
        private ContentPlaceHolder __BuildControl_Calvanex_Exam_Ticket_Number()
        {
            ContentPlaceHolder __ctrl = new ContentPlaceHolder();
            this.Calvanex_Exam_Ticket_Number = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Exam_Ticket_Number";
            if (ContentTemplates != null) {
                this.Template_Calvanex_Exam_Ticket_Number = ((ITemplate)(ContentTemplates["Calvanex_Exam_Ticket_Number"]));
            }
            if (Template_Calvanex_Exam_Ticket_Number != null) {
                Template_Calvanex_Exam_Ticket_Number.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Builds the question-list placeholder. The ID string used for the lookup must match the
        /// ID of the child page's Content control.
        /// </summary>
        private ContentPlaceHolder __BuildControl_Calvanex_Exam_Questions_Numbers_List()
        {
            ContentPlaceHolder __ctrl = new ContentPlaceHolder();
            this.Calvanex_Exam_Questions_Numbers_List = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Exam_Questions_Numbers_List";
            if (ContentTemplates != null) {
                this.Template_Calvanex_Exam_Questions_Numbers_List = ((ITemplate)(ContentTemplates["Calvanex_Exam_Questions_Numbers_List"]));
            }
            if (Template_Calvanex_Exam_Questions_Numbers_List != null) {
                Template_Calvanex_Exam_Questions_Numbers_List.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// Builds the main content placeholder, filled from the child template stored under
        /// "Calvanex_Exam_Content".
        /// </summary>
        private ContentPlaceHolder __BuildControl_Calvanex_Exam_Content()
        {
            ContentPlaceHolder __ctrl = new ContentPlaceHolder();
            this.Calvanex_Exam_Content = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_Exam_Content";
            if (ContentTemplates != null) {
                this.Template_Calvanex_Exam_Content = ((ITemplate)(ContentTemplates["Calvanex_Exam_Content"]));
            }
            if (Template_Calvanex_Exam_Content != null) {
                Template_Calvanex_Exam_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }

        /// <summary>
        /// The control tree, including MasterPageFile, is built during framework initialization, so
        /// the outer master is set before the page resolves its master chain.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }

        /// <summary>
        /// Static fields shared by every instance in the AppDomain.
        /// </summary>
        static bool __initialized;
        static object __stringResource;
        static int __autoHandlers;
    }
}
