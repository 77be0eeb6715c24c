/*
 * Builds the competition layout as a master page that itself runs inside CompetitionBase.master,
 * so a page using it is wrapped twice. The constructor records the six placeholder names that
 * pages may fill. FrameworkInitialize then builds the control tree, which names the base master
 * and registers one template for each of six base slots. When the base master later instantiates
 * one of those templates, the matching builder creates this layout's own ContentPlaceHolder,
 * stores it in its field and fills it from the page's content template of the same ID. Placeholder
 * and template fields belong to one instance, while the three static fields are shared by all
 * instances.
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



    /// <summary>
    /// Competition layout nested inside CompetitionBase.master. It passes the head, script, style
    /// and top slots through, wraps the content slot in fixed divs, and passes Calvanex_Body through
    /// under its own name.
    /// </summary>
    public class CompetitionMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage
    {
        
        /// <summary>
        /// Set to true by the first constructor call and never reset, so later constructions find
        /// it already true and skip the assignment.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0 in FrameworkInitialize; because it is
        /// static, every instance passes the same object.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Static backing value for AutoHandlers, so a value set through any instance is seen by
        /// all instances of this layout.
        /// </summary>
        private static int __autoHandlers;

        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Competition.Views.Shared.CompetitionMasterPage.__autoHandlers;
            }
            set {
                global::Calvanex.Competition.Views.Shared.CompetitionMasterPage.__autoHandlers = value;
            }
        }

        /// <summary>
        /// Reads the current request's application object from Context on every access and casts it
        /// to HttpApplication; nothing is cached.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        
        /// <summary>
        /// Assigned only by __BuildControl_Calvanex_Competition_Head, which runs when the base
        /// master instantiates its head template, so the field is null before that point.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Competition_Head;
        
        /// <summary>
        /// A template set here is used only when ContentTemplates is null at build time; otherwise
        /// the head builder overwrites it with the page's entry before instantiating anything.
        /// </summary>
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
        /// <summary>
        /// Shared by the property above and the head builder, which may replace it with the page's
        /// template just before instantiating it.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_Calvanex_Competition_Head;

        /// <summary>
        /// Script placeholder, built by the same rules as the head placeholder and placed inside
        /// the base master's Js slot.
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
        /// Style placeholder, filled from the page's Calvanex_Competition_Css entry and placed
        /// inside the base master's Css slot.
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
        /// Top placeholder, filled from the page's Calvanex_Competition_Top entry and placed inside
        /// the base master's Top slot.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Competition_Top;
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Competition_Top {
            get {
                return this.__Template_Calvanex_Competition_Top;
            }
            set {
                this.__Template_Calvanex_Competition_Top = value;
            }
        }
        private global::System.Web.UI.ITemplate __Template_Calvanex_Competition_Top;
        
        /// <summary>
        /// Content placeholder; unlike the other slots, its template wraps it in the
        /// competition-content divs before it reaches the base master's Content slot.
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
        /// Placeholder that receives the page's Calvanex_Body content and carries it into the base
        /// master's slot of the same name.
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Body;
        
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual global::System.Web.UI.ITemplate Template_Calvanex_Body {
            get {
                return this.__Template_Calvanex_Body;
            }
            set {
                this.__Template_Calvanex_Body = value;
            }
        }
        private global::System.Web.UI.ITemplate __Template_Calvanex_Body;

        /// <summary>
        /// Reads Context.Profile on every access and casts it to DefaultProfile, so a profile
        /// object of an unrelated type fails the cast.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        public CompetitionMasterPage() {
            // Tells the page framework which .master file this class represents, which gives this
            // control the directory that relative URLs are resolved against.
            this.AppRelativeVirtualPath = "~/Views/Shared/Competition.master";
            if ((global::Calvanex.Competition.Views.Shared.CompetitionMasterPage.__initialized == false)) {
                global::Calvanex.Competition.Views.Shared.CompetitionMasterPage.__initialized = true;
            }
            // The master page checks each page Content control against this list by its lowercased
            // ID. For example, ContentPlaceHolderID Calvanex_Competition_Top matches
            // calvanex_competition_top, and an ID that is not listed makes page creation throw.
            System.Collections.IList __ctrlList = this.ContentPlaceHolders;
            __ctrlList.Add("calvanex_competition_head");
            __ctrlList.Add("calvanex_competition_js");
            __ctrlList.Add("calvanex_competition_css");
            __ctrlList.Add("calvanex_competition_top");
            __ctrlList.Add("calvanex_competition_content");
            __ctrlList.Add("calvanex_body");
        }
        
        /// <summary>
        /// Runs once, from FrameworkInitialize. It only registers six template builders under the
        /// base master's slot names. None of the __BuildControl__bctrl methods run here; each one
        /// runs later, when CompetitionBase.master instantiates the matching slot.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Competition.Views.Shared.CompetitionMasterPage __ctrl) {
            // Setting MasterPageFile makes this layout nested: the framework loads
            // CompetitionBase.master and sends the templates registered below into its
            // placeholders.
            __ctrl.MasterPageFile = "~/Views/Shared/CompetitionBase.master";
            // The first argument must be a placeholder name that CompetitionBase.master accepts,
            // because the base master checks these names the same way this layout checks a page's
            // names.
            this.AddContentTemplate("Calvanex_CompetitionBase_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_32)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Whitespace between the Content blocks goes into this master's own control
            // collection, outside every template.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_33)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_34)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Top", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_35)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_36)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            // The base master's Calvanex_Body slot is filled with a placeholder that has the same
            // ID. Pages on this layout therefore target Calvanex_Body as if it were the base slot.
            this.AddContentTemplate("Calvanex_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_37)));
        }
        
        /// <summary>
        /// Template body for the base master's head slot. It adds leading whitespace, then this
        /// layout's head placeholder, then trailing whitespace. __ctrl is the container supplied by
        /// the base master, so the placeholder ends up inside CompetitionBase.master's head region.
        /// </summary>
        private void __BuildControl__bctrl_32(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
            // The placeholder must be built before the next line reads the field; if this call
            // were skipped, the field would still be null or would hold an earlier placeholder.
            this.__BuildControl_Calvanex_Competition_Head();
            __parser.AddParsedSubObject(this.Calvanex_Competition_Head);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
        }
        
        /// <summary>
        /// Creates the head placeholder, records it in Calvanex_Competition_Head and fills it. If a
        /// page supplies Content for Calvanex_Competition_Head, that template is instantiated here.
        /// If the page omits it, the placeholder stays empty, because this layout gives the slot no
        /// default markup.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Competition_Head() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Competition_Head = @__ctrl;
            // TemplateControl points at this master, so the placeholder belongs to this layout's
            // markup rather than to the page that fills it.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Competition_Head";
            if ((this.ContentTemplates != null)) {
                // Whenever the page supplies any content, this assignment runs. It replaces a
                // template set through Template_Calvanex_Competition_Head with the page's entry for
                // this slot. If the page leaves the slot out, the entry is null.
                this.__Template_Calvanex_Competition_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Competition_Head"]));
            }
            // This check covers a missing page entry as well as a template that was never set; in
            // both cases the placeholder has no children and renders nothing.
            if ((this.__Template_Calvanex_Competition_Head != null)) {
                this.__Template_Calvanex_Competition_Head.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Same shape as the head template, but it wraps the script placeholder for the base
        /// master's Js slot; only the surrounding whitespace differs.
        /// </summary>
        private void __BuildControl__bctrl_33(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\t"));
            this.__BuildControl_Calvanex_Competition_Js();
            __parser.AddParsedSubObject(this.Calvanex_Competition_Js);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n"));
        }
        
        /// <summary>
        /// Builds the script placeholder and fills it from the page's Calvanex_Competition_Js
        /// entry, with the same replacement rule as the head placeholder.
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
        /// Wraps the style placeholder for the base master's Css slot.
        /// </summary>
        private void __BuildControl__bctrl_34(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\t"));
            this.__BuildControl_Calvanex_Competition_Css();
            __parser.AddParsedSubObject(this.Calvanex_Competition_Css);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("    \n"));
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
        /// Wraps the top placeholder for the base master's Top slot.
        /// </summary>
        private void __BuildControl__bctrl_35(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Competition_Top();
            __parser.AddParsedSubObject(this.Calvanex_Competition_Top);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(" \n"));
        }
        
        /// <summary>
        /// Builds the top placeholder and fills it from the page's Calvanex_Competition_Top entry.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Competition_Top() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Competition_Top = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Competition_Top";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Competition_Top = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Competition_Top"]));
            }
            if ((this.__Template_Calvanex_Competition_Top != null)) {
                this.__Template_Calvanex_Competition_Top.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Template for the base master's Content slot, the only slot where this layout adds markup
        /// of its own. The page's content renders inside div#competition-content, which sits in
        /// div#competition-content-wrapper. The wrapper also holds an empty
        /// div#competition-content-wrapper-placeholder after it. These ids are literal text, so the
        /// control naming scheme does not change them.
        /// </summary>
        private void __BuildControl__bctrl_36(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n    <div id=\"competition-content-wrapper\">\n        <div id=\"competition-content\">\n            "));
            this.__BuildControl_Calvanex_Competition_Content();
            __parser.AddParsedSubObject(this.Calvanex_Competition_Content);
            // Closes the inner div, adds the empty placeholder div as its sibling, then closes the
            // wrapper. The opening literal above and this closing literal must stay balanced.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t                \n        </div>\n        <div id=\"competition-content-wrapper-placeholder\"></div>\n    </div>\n"));
        }
        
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
        /// Template for the base master's Calvanex_Body slot. It surrounds this layout's own
        /// Calvanex_Body placeholder with newlines.
        /// </summary>
        private void __BuildControl__bctrl_37(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    "));
            this.__BuildControl_Calvanex_Body();
            __parser.AddParsedSubObject(this.Calvanex_Body);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Builds the body placeholder. It looks up the page's template under the key
        /// Calvanex_Body, so content a page writes for that name lands here and is then passed on
        /// to the base master.
        /// </summary>
        private global::System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Body() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_Body = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Calvanex_Body";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_Body = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Body"]));
            }
            if ((this.__Template_Calvanex_Body != null)) {
                this.__Template_Calvanex_Body.InstantiateIn(@__ctrl);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Called by the framework when the master is initialised. It runs the base setup, points
        /// string resources at __stringResource and then builds the tree, which also sets
        /// MasterPageFile and registers the six base templates.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Competition.Views.Shared.CompetitionMasterPage.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
