/*
 * Builds the competition admin layout as a master page nested in Admin.master. Pages may fill four
 * slots (head, script, style and content), and each is placed inside the Admin.master slot of the
 * same kind. The layout fills Admin.master's sidebar itself with sub-navigation and writes a page
 * title ahead of the page's head content. The constructor registers the accepted names, and
 * FrameworkInitialize builds the tree that registers five templates. Admin.master later
 * instantiates those templates, and at that point each builder creates a placeholder and fills it
 * from the page. The head and sidebar templates produce their output through render delegates
 * instead of plain child rendering.
 */
#pragma warning disable 1591

namespace Calvanex.Competition.Views.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Calvanex;
    using Calvanex.Core;
    using Calvanex.Core.Mvc;
    using Calvanex.Domain;
    using Calvanex.Domain.Catalogue;
    using Calvanex.UI;
    using Calvanex.UI.Helpers;


    /// <summary>
    /// Placeholder fields are assigned only when Admin.master instantiates the matching template,
    /// so they are null before that point.
    /// </summary>
    public class CompetitionAdminMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
        
        /// <summary>
        /// Set on the first construction and left true afterwards; shared by all instances.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Static object passed to SetStringResourcePointer at offset 0, the same object for every
        /// instance.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Static backing value for AutoHandlers, shared by all instances of this layout.
        /// </summary>
        private static int __autoHandlers;

        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Competition.Views.Shared.CompetitionAdminMasterPage.__autoHandlers;
            }
            set {
                global::Calvanex.Competition.Views.Shared.CompetitionAdminMasterPage.__autoHandlers = value;
            }
        }

        /// <summary>
        /// Reads the current request's application object from Context on every access, without
        /// caching it.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Head placeholder. The head template's render delegate outputs it after the title
        /// element.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Competition_Head;
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Competition_Head {
            get {
                return this.__Template_Calvanex_Competition_Head;
            }
            set {
                this.__Template_Calvanex_Competition_Head = value;
            }
        }
        private global::System.Web.UI.ITemplate __Template_Calvanex_Competition_Head;

        /// <summary>
        /// Script placeholder, placed inside Admin.master's Js slot.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Competition_Js;
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Competition_Js {
            get {
                return this.__Template_Calvanex_Competition_Js;
            }
            set {
                this.__Template_Calvanex_Competition_Js = value;
            }
        }
        private global::System.Web.UI.ITemplate __Template_Calvanex_Competition_Js;
        
        /// <summary>
        /// Style placeholder, placed inside Admin.master's Css slot.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Competition_Css;
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Competition_Css {
            get {
                return this.__Template_Calvanex_Competition_Css;
            }
            set {
                this.__Template_Calvanex_Competition_Css = value;
            }
        }
        private global::System.Web.UI.ITemplate __Template_Calvanex_Competition_Css;
        
        /// <summary>
        /// Content placeholder, placed directly inside Admin.master's Content slot with no wrapper
        /// markup.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Competition_Content;
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Competition_Content {
            get {
                return this.__Template_Calvanex_Competition_Content;
            }
            set {
                this.__Template_Calvanex_Competition_Content = value;
            }
        }
        private global::System.Web.UI.ITemplate __Template_Calvanex_Competition_Content;

        /// <summary>
        /// Reads Context.Profile on every access and casts it to DefaultProfile, so a profile of an
        /// unrelated type fails the cast.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        public CompetitionAdminMasterPage() {
            // Tells the page framework which .master file this class represents, which sets the
            // directory for relative URL resolution.
            this.AppRelativeVirtualPath = "~/Views/Shared/CompetitionAdmin.master";
            if ((global::Calvanex.Competition.Views.Shared.CompetitionAdminMasterPage.__initialized == false)) {
                global::Calvanex.Competition.Views.Shared.CompetitionAdminMasterPage.__initialized = true;
            }
            // Only these four lowercased IDs pass the master page's check of page Content
            // controls.
            System.Collections.IList __ctrlList = this.ContentPlaceHolders;
            __ctrlList.Add("calvanex_competition_head");
            __ctrlList.Add("calvanex_competition_js");
            __ctrlList.Add("calvanex_competition_css");
            // These four lowercase names must match the placeholder IDs built below. A page
            // Content control for any other ID, including Calvanex_Competition_Top or Calvanex_Body,
            // is rejected on this layout.
            __ctrlList.Add("calvanex_competition_content");
        }
        
        /// <summary>
        /// Points this layout at Admin.master and registers templates for five of its slots. Four
        /// of them each carry one of this layout's placeholders. The Sidebar template holds no
        /// placeholder, so no page can put content there.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Competition.Views.Shared.CompetitionAdminMasterPage __ctrl) {
            __ctrl.MasterPageFile = "~/Views/Shared/Admin.master";
            this.AddContentTemplate("Calvanex_Admin_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content1)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content2)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content3)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Sidebar", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content4)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Admin_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content5)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Render delegate for the head template. Because a render delegate replaces normal child
        /// rendering, it must render the head placeholder itself. The output is a title element
        /// holding the localized competition title, followed by the page's head content.
        /// Controls[0] is that placeholder only because __BuildControl_Content1 adds it as the only
        /// child; adding a control before it would change what index 0 renders.
        /// </summary>
        private void __Render_Content1(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t<title>");
            // The title text comes from the competition resource class and is written exactly as
            // stored.
            __output.Write(Calvanex.I18N.Calvanex.Competition.CompetitionTitle);
            __output.Write("</title>\n\t");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// Creates and adds the head placeholder first, then installs the render delegate, so the
        /// delegate finds the placeholder at index 0 when it renders.
        /// </summary>
        private void __BuildControl_Content1(System.Web.UI.Control __ctrl) {
            this.__BuildControl_Calvanex_Competition_Head();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Calvanex_Competition_Head);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render_Content1));
        }
        
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Competition_Head() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Competition_Head = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Competition_Head";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Competition_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Competition_Head"]));
            }
            if ((this.__Template_Calvanex_Competition_Head != null)) {
                this.__Template_Calvanex_Competition_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Script template for Admin.master's Js slot: whitespace, then the script placeholder,
        /// then whitespace.
        /// </summary>
        private void __BuildControl_Content2(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Calvanex_Competition_Js();
            __parser.AddParsedSubObject(this.Calvanex_Competition_Js);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
        }
        
        /// <summary>
        /// Builds the script placeholder and fills it from the page's Calvanex_Competition_Js
        /// entry. A page without that entry leaves it empty.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Competition_Js() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Competition_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Competition_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Competition_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Competition_Js"]));
            }
            if ((this.__Template_Calvanex_Competition_Js != null)) {
                this.__Template_Calvanex_Competition_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Style template for Admin.master's Css slot, wrapping the style placeholder in
        /// whitespace.
        /// </summary>
        private void __BuildControl_Content3(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Calvanex_Competition_Css();
            __parser.AddParsedSubObject(this.Calvanex_Competition_Css);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Builds the style placeholder and fills it from the page's Calvanex_Competition_Css
        /// entry.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Competition_Css() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Competition_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Competition_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Competition_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Competition_Css"]));
            }
            if ((this.__Template_Calvanex_Competition_Css != null)) {
                this.__Template_Calvanex_Competition_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Sidebar render delegate. It writes a newline and a tab, then calls the sub-navigation
        /// helper with the /admin/layout/navigation path. The call runs on every render, not while
        /// the tree is built. Platform is cast to PlatformHelper, so a Platform of another type
        /// fails the cast.
        /// </summary>
        private void __Render_Content4(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t");
            Calvanex.UI.Helpers.PlatformExtensions.RenderSubNavigation(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/admin/layout/navigation");
        }
        
        /// <summary>
        /// The sidebar template has no child controls; everything it shows comes from the render
        /// delegate installed here.
        /// </summary>
        private void __BuildControl_Content4(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render_Content4));
        }
        
        /// <summary>
        /// Content template for Admin.master's Content slot. The page's content goes in between two
        /// whitespace literals, with no wrapper divs.
        /// </summary>
        private void __BuildControl_Content5(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Calvanex_Competition_Content();
            __parser.AddParsedSubObject(this.Calvanex_Competition_Content);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Builds the content placeholder and fills it from the page's Calvanex_Competition_Content
        /// entry.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Competition_Content() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Competition_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Competition_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Competition_Content = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Competition_Content"]));
            }
            if ((this.__Template_Calvanex_Competition_Content != null)) {
                this.__Template_Calvanex_Competition_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Called by the framework when the master is initialised. It runs the base setup, points
        /// string resources at __stringResource, then builds the tree that sets Admin.master as the
        /// parent and registers its templates.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Competition.Views.Shared.CompetitionAdminMasterPage.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
