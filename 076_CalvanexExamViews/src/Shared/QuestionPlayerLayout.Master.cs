/*
 * Builds a nested page layout: it sets Popup.master as its parent, hands that parent four
 * templates for its Calvanex_Head, Calvanex_Js, Calvanex_Css and Calvanex_Body regions, and
 * exposes five regions of its own. The constructor registers those five region names.
 * FrameworkInitialize then registers the templates. Popup.master runs each template later, when it
 * fills its own region. Each template creates this layout's placeholders and fills them from the
 * content page's entries in ContentTemplates. The Js template renders through a custom delegate,
 * and the Body template wraps the TopRight and Content regions in head, main and foot divs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.Exam.Views.Shared {
    #pragma warning disable 1591
    /// <summary>
    /// Nested layout: it sits inside Popup.master, fills that page's Calvanex_Head, Calvanex_Js,
    /// Calvanex_Css and Calvanex_Body regions, and offers five regions of its own to content pages.
    /// </summary>
    public class QuestionPlayerLayoutMasterPage : CalvanexViewMasterPage {
        
        /// <summary>
        /// Static, so it is shared by every instance in the process: the first constructor call
        /// sets it to true, and it never returns to false.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Static value handed to SetStringResourcePointer with offset 0 on every
        /// FrameworkInitialize call.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value written through any one instance is
        /// what every other instance reads.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Stays null until Popup.master instantiates the Calvanex_Head template, because only
        /// __BuildControl_Calvanex_QuestionPlayer_Head assigns it.
        /// </summary>
        protected ContentPlaceHolder Calvanex_QuestionPlayer_Head;
        /// <summary>
        /// The build step overwrites this field whenever ContentTemplates is non-null, even with
        /// null, so a value preset through the property setter survives only when ContentTemplates
        /// is null.
        /// </summary>
        private ITemplate __Template_Calvanex_QuestionPlayer_Head;
        
        protected ContentPlaceHolder Calvanex_QuestionPlayer_Js;
        private ITemplate __Template_Calvanex_QuestionPlayer_Js;
        
        protected ContentPlaceHolder Calvanex_QuestionPlayer_Css;
        private ITemplate __Template_Calvanex_QuestionPlayer_Css;
        
        protected ContentPlaceHolder Calvanex_QuestionPlayer_TopRight;
        private ITemplate __Template_Calvanex_QuestionPlayer_TopRight;
        
        protected ContentPlaceHolder Calvanex_QuestionPlayer_Content;
        private ITemplate __Template_Calvanex_QuestionPlayer_Content;
        
        /// <summary>
        /// Sets the virtual path and, on every construction, adds this instance's five region names
        /// to its ContentPlaceHolders list.
        /// </summary>
        public QuestionPlayerLayoutMasterPage() {
            this.AppRelativeVirtualPath = "~/Views/Shared/QuestionPlayerLayout.master";
            if ((global::Calvanex.Exam.Views.Shared.QuestionPlayerLayoutMasterPage.__initialized == false)) {
                global::Calvanex.Exam.Views.Shared.QuestionPlayerLayoutMasterPage.__initialized = true;
            }
            // These are the region names a content page may target. They are stored lower-case,
            // while ContentTemplates is looked up with the mixed-case IDs set on each placeholder.
            System.Collections.IList __названия_регионов_страницы = this.ContentPlaceHolders;
            __названия_регионов_страницы.Add("calvanex_questionplayer_head");
            __названия_регионов_страницы.Add("calvanex_questionplayer_js");
            __названия_регионов_страницы.Add("calvanex_questionplayer_css");
            __названия_регионов_страницы.Add("calvanex_questionplayer_topright");
            __названия_регионов_страницы.Add("calvanex_questionplayer_content");
        }
        
        /// <summary>
        /// Reads and writes the static field, so this property holds no per-instance state.
        /// </summary>
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Exam.Views.Shared.QuestionPlayerLayoutMasterPage.__autoHandlers;
            }
            set {
                global::Calvanex.Exam.Views.Shared.QuestionPlayerLayoutMasterPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Обращение к HTTP-приложению текущего контекста.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            // Goes through Context each time, so it needs a live HttpContext and fails with a null
            // reference if Context is null.
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Дочерний раздел, отображаемый в регионе "Head".
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_QuestionPlayer_Head {
            // Returns whatever the build step last stored from ContentTemplates, or null if that
            // region has not been built yet.
            get {
                return this.__Template_Calvanex_QuestionPlayer_Head;
            }
            set {
                this.__Template_Calvanex_QuestionPlayer_Head = value;
            }
        }
        
        /// <summary>
        /// Дочерний раздел, отображаемый в регионе "Js".
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_QuestionPlayer_Js {
            get {
                return this.__Template_Calvanex_QuestionPlayer_Js;
            }
            set {
                this.__Template_Calvanex_QuestionPlayer_Js = value;
            }
        }
        
        /// <summary>
        /// Дочерний раздел, отображаемый в регионе "Css".
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_QuestionPlayer_Css {
            get {
                return this.__Template_Calvanex_QuestionPlayer_Css;
            }
            set {
                this.__Template_Calvanex_QuestionPlayer_Css = value;
            }
        }
        
        /// <summary>
        /// Дочерний раздел, отображаемый в регионе "TopRight".
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_QuestionPlayer_TopRight {
            get {
                return this.__Template_Calvanex_QuestionPlayer_TopRight;
            }
            set {
                this.__Template_Calvanex_QuestionPlayer_TopRight = value;
            }
        }
        
        /// <summary>
        /// Дочерний раздел, отображаемый в регионе "Content".
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual ITemplate Template_Calvanex_QuestionPlayer_Content {
            get {
                return this.__Template_Calvanex_QuestionPlayer_Content;
            }
            set {
                this.__Template_Calvanex_QuestionPlayer_Content = value;
            }
        }
        
        /// <summary>
        /// Получает свойства текущего пользователя приложения.
        /// </summary>
        protected DefaultProfile Profile {
            // A direct cast, so a profile object of any other type throws InvalidCastException
            // instead of yielding null.
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Registers the parent master and the four parent-region templates in Head, Js, Css, Body
        /// order. Each template is only a builder delegate at this point and runs later, inside the
        /// parent's region. The "\n\n" literals go straight into this layout's own child list.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Exam.Views.Shared.QuestionPlayerLayoutMasterPage __ctrl) {
            __ctrl.MasterPageFile = "~/Views/Shared/Popup.master";
            // The CompiledTemplateBuilder wraps __BuildControl__bctrl_29. Nothing is built until
            // the parent calls InstantiateIn on it.
            this.AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_29)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_30)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_31)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_32)));
        }
        
        /// <summary>
        /// Builds the parent's Head region as a whitespace literal, then the Head placeholder, then
        /// a second whitespace literal.
        /// </summary>
        private void __BuildControl__bctrl_29(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            // The return value is ignored: the call's side effect of assigning the
            // Calvanex_QuestionPlayer_Head field is what the next line needs, so these two lines
            // cannot be swapped.
            this.__BuildControl_Calvanex_QuestionPlayer_Head();
            __parser.AddParsedSubObject(this.Calvanex_QuestionPlayer_Head);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
        }
        
        /// <summary>
        /// Creates the Head placeholder and stores it in its field before filling it. It then looks
        /// up the content page's template under the placeholder's ID. For example, if a page
        /// supplies only a Content region, this lookup finds nothing, so the field becomes null and
        /// the placeholder renders empty.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_QuestionPlayer_Head() {
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_QuestionPlayer_Head = __ctrl;
            // TemplateControl points at this layout rather than at the content page.
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_QuestionPlayer_Head";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_QuestionPlayer_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_QuestionPlayer_Head"]));
            }
            if ((this.__Template_Calvanex_QuestionPlayer_Head != null)) {
                // Adds the content page's controls as children of the new placeholder, which then
                // renders them inside the parent's Head region.
                this.__Template_Calvanex_QuestionPlayer_Head.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Extensions for "/calvanex/exam/js" are requested before the page's own script region
        /// renders, so that order holds in the output. Controls[0] is the Js placeholder only
        /// because __BuildControl__bctrl_30 adds it as the sole child. Adding a control ahead of it
        /// would render the wrong child.
        /// </summary>
        private void __Render__bctrl_30(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n     ");
            this.Platform.RenderExtensions("/calvanex/exam/js");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\t\n");
        }
        /// <summary>
        /// Unlike Head and Css, no literals are added here. The surrounding whitespace is written
        /// by __Render__bctrl_30 instead, because the render delegate replaces normal child
        /// rendering of this container.
        /// </summary>
        private void __BuildControl__bctrl_30(System.Web.UI.Control __ctrl) {
            this.__BuildControl_Calvanex_QuestionPlayer_Js();
            System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Calvanex_QuestionPlayer_Js);
            ((global::System.Web.UI.Control)(__ctrl)).SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_30));
        }
        
        /// <summary>
        /// Same build, lookup and instantiate sequence as the Head placeholder, keyed on
        /// "Calvanex_QuestionPlayer_Js".
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_QuestionPlayer_Js() {
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_QuestionPlayer_Js = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_QuestionPlayer_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_QuestionPlayer_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_QuestionPlayer_Js"]));
            }
            if ((this.__Template_Calvanex_QuestionPlayer_Js != null)) {
                this.__Template_Calvanex_QuestionPlayer_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Mirrors the Head builder for the parent's Css region: literal, then the Css placeholder,
        /// then literal, added in that order.
        /// </summary>
        private void __BuildControl__bctrl_31(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            // Must run before the next line, which adds the field this call assigns.
            this.__BuildControl_Calvanex_QuestionPlayer_Css();
            __parser.AddParsedSubObject(this.Calvanex_QuestionPlayer_Css);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
        }
        
        /// <summary>
        /// Same sequence as the other placeholders, keyed on "Calvanex_QuestionPlayer_Css". If no
        /// template is found, the placeholder stays empty.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_QuestionPlayer_Css() {
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_QuestionPlayer_Css = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_QuestionPlayer_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_QuestionPlayer_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_QuestionPlayer_Css"]));
            }
            if ((this.__Template_Calvanex_QuestionPlayer_Css != null)) {
                this.__Template_Calvanex_QuestionPlayer_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Lays out the parent's Body region as a head div holding TopRight, a main div holding
        /// Content, and an empty foot div. The markup is split across three literals, so the
        /// placeholders land between the opening and closing div tags in child order.
        /// </summary>
        private void __BuildControl__bctrl_32(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <div id=\"head\">\n        "));
            // Builds TopRight before its AddParsedSubObject call, because that call reads the
            // field this builder assigns.
            this.__BuildControl_Calvanex_QuestionPlayer_TopRight();
            __parser.AddParsedSubObject(this.Calvanex_QuestionPlayer_TopRight);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    </div>\n    <div id=\"main\">\n        "));
            // Content is built only after TopRight, so if the Content template fails during
            // instantiation, TopRight has already been added to the Body container.
            this.__BuildControl_Calvanex_QuestionPlayer_Content();
            __parser.AddParsedSubObject(this.Calvanex_QuestionPlayer_Content);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    </div>\n    <div id=\"foot\"></div>\n"));
        }
        
        /// <summary>
        /// Same sequence as the other placeholders, keyed on "Calvanex_QuestionPlayer_TopRight".
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_QuestionPlayer_TopRight() {
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_QuestionPlayer_TopRight = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_QuestionPlayer_TopRight";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_QuestionPlayer_TopRight = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_QuestionPlayer_TopRight"]));
            }
            if ((this.__Template_Calvanex_QuestionPlayer_TopRight != null)) {
                this.__Template_Calvanex_QuestionPlayer_TopRight.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Same sequence as the other placeholders, keyed on "Calvanex_QuestionPlayer_Content".
        /// This is the region that sits inside the main div.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_QuestionPlayer_Content() {
            global::System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_QuestionPlayer_Content = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_QuestionPlayer_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_QuestionPlayer_Content = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_QuestionPlayer_Content"]));
            }
            if ((this.__Template_Calvanex_QuestionPlayer_Content != null)) {
                this.__Template_Calvanex_QuestionPlayer_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Runs base initialization first, then sets the string resource pointer, then builds the
        /// control tree, so the tree is built after both.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Exam.Views.Shared.QuestionPlayerLayoutMasterPage.__stringResource, 0);
            // The layout passes itself as the root control, so MasterPageFile and the four content
            // templates are set on this same instance.
            this.__BuildControlTree(this);
        }
    }
    #pragma warning restore 1591
}
