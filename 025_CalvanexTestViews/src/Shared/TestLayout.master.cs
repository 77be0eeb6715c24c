/*
 * Defines a nested ASP.NET master page, typed on ExamViewModelBase, that sits inside the
 * BriefingTouchWithSidebar master and passes that parent's seven regions on to its own content
 * pages. The constructor registers the seven placeholder names, then FrameworkInitialize builds
 * the control tree, which sets the parent master file and registers one content template per
 * parent region. When the parent instantiates a template, its builder creates a ContentPlaceHolder
 * of the same name and fills it from whatever template a content page supplied. Head, CSS, JS and
 * content footer wrap that placeholder in literal text. Sidebar, sidebar footer and content
 * instead set a render delegate that writes markup around it and reads Model for the briefing
 * name, anonymity and login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.UI;
using Calvanex.UI.Helpers;

namespace Calvanex.Test.Views.Shared
{
    /// <summary>
    /// The render delegates below read Model.Briefing, Model.IsAnonymous and Model.Login, and pass
    /// Html to the tab and participant helpers.
    /// </summary>
    public class TestLayoutMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage<Calvanex.Test.ViewModels.ExamViewModelBase>
    {
        /// <summary>
        /// Backed by a static field, so a value set here is shared by every instance of this page
        /// type, not kept per request.
        /// </summary>
        [System.Obsolete]
        protected override int AutoHandlers
        {
            get { return __autoHandlers; }
            set { __autoHandlers = value; }
        }

        /// <summary>
        /// Reaches the current request's HttpApplication through Context, so it only works while a
        /// request context exists.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Each template property returns the field that its region builder fills from
        /// ContentTemplates. A value set here survives only when ContentTemplates is null.
        /// Otherwise the builder overwrites it with the content page's entry, which may be null.
        /// TemplateInstance.Single makes the template's controls reachable as single instances.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Head
        {
            get { return __Template_Briefing_Head; }
            set { __Template_Briefing_Head = value; }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Css
        {
            get { return __Template_Briefing_Css; }
            set { __Template_Briefing_Css = value; }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Js
        {
            get { return __Template_Briefing_Js; }
            set { __Template_Briefing_Js = value; }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Sidebar
        {
            get { return __Template_Briefing_Sidebar; }
            set { __Template_Briefing_Sidebar = value; }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_SidebarFooter
        {
            get { return __Template_Briefing_SidebarFooter; }
            set { __Template_Briefing_SidebarFooter = value; }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_Content
        {
            get { return __Template_Briefing_Content; }
            set { __Template_Briefing_Content = value; }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Briefing_ContentFooter
        {
            get { return __Template_Briefing_ContentFooter; }
            set { __Template_Briefing_ContentFooter = value; }
        }

        /// <summary>
        /// Casts Context.Profile to DefaultProfile, so a configured profile of any other type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(Context.Profile)); }
        }

        private static bool __initialized = false;

        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize; it is never
        /// assigned in this class.
        /// </summary>
        private static object __stringResource;

        private static int __autoHandlers;

        /// <summary>
        /// Sets the app-relative path used to resolve relative URLs and identify this master. It
        /// then registers the placeholder names that content pages may target. These are the
        /// lower-case forms of the IDs given to the placeholders built below.
        /// </summary>
        public TestLayoutMasterPage()
        {
            AppRelativeVirtualPath = "~/Views/Shared/TestLayout.master";
            if ((__initialized == false))
            {
                __initialized = true;
            }
            System.Collections.IList __contentPlaceHolders = ContentPlaceHolders;
            __contentPlaceHolders.Add("briefing_head");
            __contentPlaceHolders.Add("briefing_css");
            __contentPlaceHolders.Add("briefing_js");
            __contentPlaceHolders.Add("briefing_sidebar");
            __contentPlaceHolders.Add("briefing_sidebarfooter");
            __contentPlaceHolders.Add("briefing_content");
            __contentPlaceHolders.Add("briefing_contentfooter");
        }

        /// <summary>
        /// The base setup runs first, then the string resources are wired, then the tree is built.
        /// Building here, during construction and before the page lifecycle starts, sets
        /// MasterPageFile early enough for ASP.NET to accept it.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);

        }
        /// <summary>
        /// Registers one builder per region of the parent master. Each name passed to
        /// AddContentTemplate must match a placeholder ID in that parent, or the parent will reject
        /// or ignore the content. The literals added between the registrations hold only
        /// whitespace.
        /// </summary>
        private void __BuildControlTree(TestLayoutMasterPage __ctrl)
        {
            // The parent layout; this page's output appears only inside the regions it declares.
            __ctrl.MasterPageFile = "~/Views/Shared/BriefingTouchWithSidebar.master";
            this.AddContentTemplate("Briefing_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_17)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_18)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_19)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Briefing_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_20)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\t\n\n"));
            this.AddContentTemplate("Briefing_SidebarFooter", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_21)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_22)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_23)));
        }

        /// <summary>
        /// Fills the parent's Briefing_Head region with this page's own Briefing_Head placeholder,
        /// padded by whitespace literals. The placeholder is built first because that call assigns
        /// the field that is added next; added earlier, the field would still be null.
        /// </summary>
        private void __BuildControl__bctrl_17(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Briefing_Head();
            __parser.AddParsedSubObject(this.Briefing_Head);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }

        /// <summary>
        /// Assigned by __BuildControl_Briefing_Head; stays null until the parent master
        /// instantiates the head template.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Head;

        private System.Web.UI.ITemplate __Template_Briefing_Head;

        /// <summary>
        /// Creates the placeholder, stores it in the field and sets TemplateControl so it resolves
        /// against this master. It then looks up the template a content page supplied under the
        /// same ID. If none was supplied, the lookup yields null and the placeholder stays empty.
        /// Callers use the field rather than the returned value.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Head()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Head = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Head";
            // With no content templates present, the template set through the public property, if
            // any, is used instead.
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Head"]));
            }
            if ((this.__Template_Briefing_Head != null))
            {
                this.__Template_Briefing_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Writes fixed CSS before the nested Briefing_Css placeholder, so rules from a content
        /// page come later in the document. .tab gets a 155px minimum height; at widths of 992px
        /// and up, #content loses its rounded top-left corner; at 991px and below, the .tab minimum
        /// height drops to 0.
        /// </summary>
        private void __BuildControl__bctrl_18(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<style type=\"text/css\">\n\t.tab { min-height: 155px; height: auto; }\n    @media (min-width: 992px) {\n        #content {\n            border-top-left-radius: 0;\n        }\n\t}\n\t\n\t@media only screen and (max-width: 991px) {\n\t\t.tab { min-height: 0px; height: auto; }\n\t}\n\t</style>\t\n\t"));
            this.__BuildControl_Briefing_Css();
            __parser.AddParsedSubObject(this.Briefing_Css);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Css;

        private System.Web.UI.ITemplate __Template_Briefing_Css;

        /// <summary>
        /// Same steps as __BuildControl_Briefing_Head, keyed on Briefing_Css.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Css()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Css = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Css";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Css"]));
            }
            if ((this.__Template_Briefing_Css != null))
            {
                this.__Template_Briefing_Css.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Same whitespace wrapping as the head region, here around the Briefing_Js placeholder.
        /// </summary>
        private void __BuildControl__bctrl_19(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Briefing_Js();
            __parser.AddParsedSubObject(this.Briefing_Js);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Js;

        private System.Web.UI.ITemplate __Template_Briefing_Js;

        /// <summary>
        /// Same steps as __BuildControl_Briefing_Head, keyed on Briefing_Js.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Js()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Js = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Js";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Js"]));
            }
            if ((this.__Template_Briefing_Js != null))
            {
                this.__Template_Briefing_Js.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Runs in place of the default child rendering for the parent's sidebar region. The
        /// sidebar placeholder appears only because Controls[0] is rendered explicitly after the
        /// tab call.
        /// </summary>
        private void __Render__bctrl_20(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
__output.Write("\n\t");

// The tab title is AlternativeName when it is neither null nor empty, otherwise Name. For example,
// AlternativeName "" with Name "Module 2" yields "Module 2".
Calvanex.Briefing.UI.TabExtensions.Tab(Html, true, !String.IsNullOrEmpty(Model.Briefing.AlternativeName) ? Model.Briefing.AlternativeName : Model.Briefing.Name);

// Index 0 is the Briefing_Sidebar placeholder, the only child that __BuildControl__bctrl_20 adds.
parameterContainer.Controls[0].RenderControl(__output);
__output.Write("\t\n\t\t\t\n");

        }

        /// <summary>
        /// Adds the placeholder as the single child and installs the render delegate. Unlike the
        /// head region, no whitespace literals are parsed, so every bit of surrounding text comes
        /// from __Render__bctrl_20.
        /// </summary>
        private void __BuildControl__bctrl_20(System.Web.UI.Control __ctrl)
        {

            this.__BuildControl_Briefing_Sidebar();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Briefing_Sidebar);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_20));
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Sidebar;

        private System.Web.UI.ITemplate __Template_Briefing_Sidebar;

        /// <summary>
        /// Same steps as __BuildControl_Briefing_Head, keyed on Briefing_Sidebar.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Sidebar()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Sidebar = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Sidebar";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Sidebar = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Sidebar"]));
            }
            if ((this.__Template_Briefing_Sidebar != null))
            {
                this.__Template_Briefing_Sidebar.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Renders the sidebar footer placeholder first, then the collapsible participant list
        /// after it, so content-page footer markup always precedes the list.
        /// </summary>
        private void __Render__bctrl_21(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
__output.Write("\n\t");

parameterContainer.Controls[0].RenderControl(__output);
__output.Write("\t\n\t");

    // Anonymous sessions get no participant block. Otherwise the list is built from a one-element
    // array holding only the current Model.Login.
    if (!Model.IsAnonymous)
    {

Calvanex.Briefing.UI.CollapsibleSessionParticipantsExtensions.CollapsibleSessionParticipants(Html, new[] { Model.Login });

    }
    

        }

        /// <summary>
        /// Same pattern as the sidebar builder. Controls[0] in __Render__bctrl_21 depends on the
        /// placeholder being the only child added here.
        /// </summary>
        private void __BuildControl__bctrl_21(System.Web.UI.Control __ctrl)
        {

            this.__BuildControl_Briefing_SidebarFooter();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Briefing_SidebarFooter);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_21));
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_SidebarFooter;

        private System.Web.UI.ITemplate __Template_Briefing_SidebarFooter;

        /// <summary>
        /// Same steps as __BuildControl_Briefing_Head, keyed on Briefing_SidebarFooter.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_SidebarFooter()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_SidebarFooter = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_SidebarFooter";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_SidebarFooter = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_SidebarFooter"]));
            }
            if ((this.__Template_Briefing_SidebarFooter != null))
            {
                this.__Template_Briefing_SidebarFooter.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Writes a player-container div holding an app-root element, makes the extension call for
        /// the question player's script path inside that div, and closes it. Content from the
        /// Briefing_Content placeholder is rendered after the container, not inside it.
        /// </summary>
        private void __Render__bctrl_22(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
__output.Write("\n    <div id=\"player-container\">\n        <app-root></app-root>\n        ");
Platform.RenderExtensions("/calvanex/angular-questions-player/js");
__output.Write("</div>\n\t");

parameterContainer.Controls[0].RenderControl(__output);
__output.Write("\t\n");

        }

        /// <summary>
        /// Adds the content placeholder as the sole child, which is Controls[0] in
        /// __Render__bctrl_22, and installs that render delegate.
        /// </summary>
        private void __BuildControl__bctrl_22(System.Web.UI.Control __ctrl)
        {

            this.__BuildControl_Briefing_Content();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Briefing_Content);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_22));
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_Content;

        private System.Web.UI.ITemplate __Template_Briefing_Content;

        /// <summary>
        /// Same steps as __BuildControl_Briefing_Head, keyed on Briefing_Content.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_Content()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_Content = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_Content";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Content"]));
            }
            if ((this.__Template_Briefing_Content != null))
            {
                this.__Template_Briefing_Content.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Same whitespace wrapping as the head region, around the Briefing_ContentFooter
        /// placeholder; the placeholder is built before it is added so the field is set.
        /// </summary>
        private void __BuildControl__bctrl_23(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t"));
            this.__BuildControl_Briefing_ContentFooter();
            __parser.AddParsedSubObject(this.Briefing_ContentFooter);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n"));
        }

        protected System.Web.UI.WebControls.ContentPlaceHolder Briefing_ContentFooter;

        private System.Web.UI.ITemplate __Template_Briefing_ContentFooter;

        /// <summary>
        /// Same steps as __BuildControl_Briefing_Head, keyed on Briefing_ContentFooter.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Briefing_ContentFooter()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Briefing_ContentFooter = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Briefing_ContentFooter";
            if ((this.ContentTemplates != null))
            {
                this.__Template_Briefing_ContentFooter = ((System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_ContentFooter"]));
            }
            if ((this.__Template_Briefing_ContentFooter != null))
            {
                this.__Template_Briefing_ContentFooter.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
    }
}
