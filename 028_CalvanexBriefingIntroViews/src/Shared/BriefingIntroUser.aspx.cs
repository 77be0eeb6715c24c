/*
 * Defines the nested layout for the briefing intro user pages. It fills the head, script, style
 * and body slots of Popup.master and offers five placeholders of its own to content pages.
 * FrameworkInitialize sets the string resource pointer and then builds the tree. The tree names
 * the parent master and registers one template builder for each parent slot. When the parent
 * instantiates a template, the builder creates this layout's matching placeholder and fills it
 * from the content page; for the head, script and style slots it also installs a render delegate
 * that writes extra markup around that placeholder. The body slot wraps the Content placeholder in
 * two divs, follows it with AfterBody, and appends a jQuery script that centers the content block.
 */
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.Profile;
using System.Security.Principal;

namespace Calvanex.Briefing.Intro.Views.Shared {
    /// <summary>
    /// BriefingIntroUserMasterPage
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class BriefingIntroUserMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
        
        /// <summary>
        /// CalvanexMasterPage's static initialize flag.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// CalvanexMasterPage's static string resource field
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// CalvanexMasterPage's static auto handler field;
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Reassigned each time __BuildControl_Calvanex_BriefingIntroUser_Head runs, so it refers
        /// to the placeholder built most recently; the other four placeholder fields follow the
        /// same pattern with their own build methods.
        /// </summary>
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_BriefingIntroUser_Head;
        
        /// <summary>
        /// Backing store for Template_Calvanex_BriefingIntroUser_Head; the build method can
        /// overwrite it from ContentTemplates before instantiating it.
        /// </summary>
        private System.Web.UI.ITemplate __Template_Calvanex_BriefingIntroUser_Head;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_BriefingIntroUser_Js;
        
        private System.Web.UI.ITemplate __Template_Calvanex_BriefingIntroUser_Js;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_BriefingIntroUser_Css;
        
        private System.Web.UI.ITemplate __Template_Calvanex_BriefingIntroUser_Css;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_BriefingIntroUser_Content;
        
        private System.Web.UI.ITemplate __Template_Calvanex_BriefingIntroUser_Content;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_BriefingIntroUser_AfterBody;
        
        private System.Web.UI.ITemplate __Template_Calvanex_BriefingIntroUser_AfterBody;
        
        /// <summary>
        /// Initializes a new instance of the
        /// BriefingIntroUserMasterPage class
        /// </summary>
        public BriefingIntroUserMasterPage() {
            // Points the instance at the markup file whose content this class reproduces.
            this.AppRelativeVirtualPath = "~/Views/Shared/BriefingIntroUser.master";
            // The flag is static, so it is shared by every instance in the application domain and
            // flips to true on the first construction only.
            if ((BriefingIntroUserMasterPage.__initialized == false)) {
                BriefingIntroUserMasterPage.__initialized = true;
            }
            // These lowercase IDs are the names content pages may target. ASP.NET checks the IDs
            // of a content page's Content regions against this list, so a placeholder added in the
            // tree needs a matching entry here.
            System.Collections.IList placeholders = this.ContentPlaceHolders;
            placeholders.Add("calvanex_briefingintrouser_head");
            placeholders.Add("calvanex_briefingintrouser_js");
            placeholders.Add("calvanex_briefingintrouser_css");
            placeholders.Add("calvanex_briefingintrouser_content");
            placeholders.Add("calvanex_briefingintrouser_afterbody");
        }
        
        /// <summary>
        /// CalvanexMasterPage's AutoHandlers property; Obsoleted;
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                // Backed by a static field, so a value set through one instance is seen by every
                // instance.
                return BriefingIntroUserMasterPage.__autoHandlers;
            }
            set {
                BriefingIntroUserMasterPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// ApplicationInstance. Depends on local Context property.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                // Read through Context on every access rather than cached, so it always reflects
                // the current request's application object.
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Template Calvanex_BriefingIntroUser_Head
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_BriefingIntroUser_Head {
            // A value set here survives only if ContentTemplates is null when the Head placeholder
            // is built; otherwise the build method replaces it with the lookup result, which may
            // be null.
            get {
                return this.__Template_Calvanex_BriefingIntroUser_Head;
            }
            set {
                this.__Template_Calvanex_BriefingIntroUser_Head = value;
            }
        }
        
        /// <summary>
        /// Template Calvanex_BriefingIntroUser_Js
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_BriefingIntroUser_Js {
            // Same rule as the Head template: a non-null ContentTemplates wins when
            // __BuildControl_Calvanex_BriefingIntroUser_Js runs.
            get {
                return this.__Template_Calvanex_BriefingIntroUser_Js;
            }
            set {
                this.__Template_Calvanex_BriefingIntroUser_Js = value;
            }
        }
        
        /// <summary>
        /// Template Calvanex_BriefingIntroUser_Css
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_BriefingIntroUser_Css {
            // Same rule as the Head template: a non-null ContentTemplates wins when
            // __BuildControl_Calvanex_BriefingIntroUser_Css runs.
            get {
                return this.__Template_Calvanex_BriefingIntroUser_Css;
            }
            set {
                this.__Template_Calvanex_BriefingIntroUser_Css = value;
            }
        }
        
        /// <summary>
        /// Template Calvanex_BriefingIntroUser_Content
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_BriefingIntroUser_Content {
            // Same rule as the Head template: a non-null ContentTemplates wins when
            // __BuildControl_Calvanex_BriefingIntroUser_Content runs.
            get {
                return this.__Template_Calvanex_BriefingIntroUser_Content;
            }
            set {
                this.__Template_Calvanex_BriefingIntroUser_Content = value;
            }
        }
        
        /// <summary>
        /// Template Calvanex_BriefingIntroUser_AfterBody
        /// </summary>
        [TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [TemplateInstanceAttribute(TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_Calvanex_BriefingIntroUser_AfterBody {
            // Same rule as the Head template: a non-null ContentTemplates wins when
            // __BuildControl_Calvanex_BriefingIntroUser_AfterBody runs.
            get {
                return this.__Template_Calvanex_BriefingIntroUser_AfterBody;
            }
            set {
                this.__Template_Calvanex_BriefingIntroUser_AfterBody = value;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The explicit cast throws InvalidCastException if the context's profile is a
                // different profile type; a null profile passes through as null.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Build Tree
        /// </summary>
        private void __BuildControlTree(BriefingIntroUserMasterPage __ctrl) {
            // This layout is nested inside Popup.master. It fills that master's Calvanex_Head,
            // Calvanex_Js, Calvanex_Css and Calvanex_Body slots rather than rendering a page of its
            // own.
            __ctrl.MasterPageFile = "~/Views/Shared/Popup.master";
            // AddContentTemplate only registers a builder under the parent slot's name.
            // __BuildControl__bctrl_23 and its siblings run later, when the parent master
            // instantiates that template into its own placeholder, so the fields for this layout's
            // placeholders are unset until then.
            base.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_23)));
            System.Web.UI.IParserAccessor design = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The newline literals are added to this master's own children between the
            // registrations; the actual page markup comes from the four templates.
            design.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_24)));
            design.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_25)));
            design.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The Body slot gets no render delegate, unlike the other three, so its parsed
            // children, literals and placeholders alike, render in the order they were added.
            base.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_26)));
        }
        
        /// <summary>
        /// Render delegate for the parent's Head slot. It sets the page title from the localized
        /// resource while rendering, then writes the nested placeholder's output between two
        /// whitespace runs.
        /// </summary>
        private void __Render__bctrl_23(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            this.Page.Title = Calvanex.I18N.Calvanex.BriefingIntro.Common.Briefing;
            // Controls[0] is the Head placeholder that __BuildControl__bctrl_23 adds as the
            // container's only child, so that method must keep adding it first.
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// Builds this layout's Head placeholder, adds it to the parent slot's container, and swaps
        /// the container's default rendering for __Render__bctrl_23.
        /// </summary>
        private void __BuildControl__bctrl_23(System.Web.UI.Control __ctrl) {
            this.__BuildControl_Calvanex_BriefingIntroUser_Head();
            System.Web.UI.IParserAccessor design = ((System.Web.UI.IParserAccessor)(__ctrl));
            design.AddParsedSubObject(this.Calvanex_BriefingIntroUser_Head);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_23));
        }
        
        /// <summary>
        /// Creates the Head placeholder, stores it in the protected field, ties it to this template
        /// control, and gives it the ID content pages use. It then pours the content page's
        /// template into it, or leaves it empty when no template is found.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_BriefingIntroUser_Head() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_BriefingIntroUser_Head = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_BriefingIntroUser_Head";
            // When ContentTemplates is non-null, it replaces whatever was set through
            // Template_Calvanex_BriefingIntroUser_Head. A missing key then leaves the field null.
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_BriefingIntroUser_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates[(object)"Calvanex_BriefingIntroUser_Head"]));
            }
            if ((this.__Template_Calvanex_BriefingIntroUser_Head != null)) {
                // InstantiateIn adds the content page's controls as children of the new
                // placeholder; with a null template the placeholder renders nothing.
                this.__Template_Calvanex_BriefingIntroUser_Head.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Render delegate for the parent's Js slot. It runs the Platform helper's extensions for
        /// the layout's script path, then renders the Js placeholder that __BuildControl__bctrl_24
        /// added at index 0.
        /// </summary>
        private void __Render__bctrl_24(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            ((Calvanex.Core.Mvc.PlatformHelper)(base.Platform)).RenderExtensions("/calvanex/briefing-intro/user-layout/js");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// Same wiring as the head slot: build the Js placeholder, make it the container's first
        /// child, then set the render delegate that relies on that index.
        /// </summary>
        private void __BuildControl__bctrl_24(System.Web.UI.Control __ctrl) {
            this.__BuildControl_Calvanex_BriefingIntroUser_Js();
            System.Web.UI.IParserAccessor design = ((System.Web.UI.IParserAccessor)(__ctrl));
            design.AddParsedSubObject(this.Calvanex_BriefingIntroUser_Js);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_24));
        }
        
        /// <summary>
        /// Same steps as the Head placeholder build; a non-null ContentTemplates overrides any
        /// value set through Template_Calvanex_BriefingIntroUser_Js.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_BriefingIntroUser_Js() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_BriefingIntroUser_Js = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_BriefingIntroUser_Js";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_BriefingIntroUser_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates[(object)"Calvanex_BriefingIntroUser_Js"]));
            }
            if ((this.__Template_Calvanex_BriefingIntroUser_Js != null)) {
                this.__Template_Calvanex_BriefingIntroUser_Js.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Render delegate for the parent's Css slot. After the style extensions it writes an IE
        /// conditional comment. Only Internet Explorer versions that honor conditional comments, at
        /// version 9 or later, apply the rule removing the filter on .gradient; other browsers see
        /// a plain HTML comment. The Css placeholder's own output comes last.
        /// </summary>
        private void __Render__bctrl_25(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            ((Calvanex.Core.Mvc.PlatformHelper)(base.Platform)).RenderExtensions("/calvanex/briefing-intro/user-layout/css");
            __output.Write("<!--[if gte IE 9]>");
            __output.Write("\n    <style type=\"text/css\">\n        .gradient {\n            filter: none !important;\n     " +
                    "   }\n    </style>\n    ");
            __output.Write("<![endif]-->");
            __output.Write("\n    ");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\n");
        }
        
        /// <summary>
        /// Same wiring as the head slot, so __Render__bctrl_25 can find the Css placeholder at
        /// Controls[0].
        /// </summary>
        private void __BuildControl__bctrl_25(System.Web.UI.Control __ctrl) {
            this.__BuildControl_Calvanex_BriefingIntroUser_Css();
            System.Web.UI.IParserAccessor design = ((System.Web.UI.IParserAccessor)(__ctrl));
            design.AddParsedSubObject(this.Calvanex_BriefingIntroUser_Css);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_25));
        }
        
        /// <summary>
        /// Same steps as the Head placeholder build, keyed on the Css template name.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_BriefingIntroUser_Css() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_BriefingIntroUser_Css = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_BriefingIntroUser_Css";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_BriefingIntroUser_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates[(object)"Calvanex_BriefingIntroUser_Css"]));
            }
            if ((this.__Template_Calvanex_BriefingIntroUser_Css != null)) {
                this.__Template_Calvanex_BriefingIntroUser_Css.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Builds the Body slot in order: the opening wrapper divs, the Content placeholder, the
        /// closing divs, the AfterBody placeholder, then the positioning script. The script looks
        /// up both div IDs and runs on DOM ready, so those IDs must stay in step with the literals.
        /// It needs $ to be jQuery at that point.
        /// </summary>
        private void __BuildControl__bctrl_26(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor design = ((System.Web.UI.IParserAccessor)(__ctrl));
            design.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <div id=\"briefing-intro-content-wrapper\">\n        <div id=\"briefing-i" +
                        "ntro-content\">\n            "));
            this.__BuildControl_Calvanex_BriefingIntroUser_Content();
            design.AddParsedSubObject(this.Calvanex_BriefingIntroUser_Content);
            design.AddParsedSubObject(new System.Web.UI.LiteralControl("\n        </div>\n    </div>\n    "));
            this.__BuildControl_Calvanex_BriefingIntroUser_AfterBody();
            design.AddParsedSubObject(this.Calvanex_BriefingIntroUser_AfterBody);
            // Worked example with the script's constants: a 1600px window exceeds 1346 + 2·38 =
            // 1422, so the block is 1346px wide at left (1600 − 1346) / 2 = 127. A 1000px window
            // gets left 38 and width 1000 − 76 = 924. Vertically, a 500px block in an 800px
            // wrapper satisfies 500 + 60 ≤ 800, so top = (800 − 500) / 2 − 30 = 120; a taller
            // block stays at top 0. Assigning window.onresize replaces any handler set earlier the
            // same way.
            design.AddParsedSubObject(new System.Web.UI.LiteralControl(
                "\n    <script type=\"text/javascript\">\n\n" +
                "        function setContentBlockPosition() {\n" +
                "            var $wrapper = $(\"#briefing-intro-content-wrapper\");\n" +
                "            var $blockContent = $(\"#briefing-intro-content\");\n\n" +
                "            var left = 0;\n" +
                "            var horizontalPadding = 38;\n" +
                "            var maxBlockContentWidth = 1346;\n" +
                "            var windowWidth = $(window).width();\n\n" +
                "            if (windowWidth > maxBlockContentWidth + horizontalPadding * 2) {\n" +
                "                left = (windowWidth - maxBlockContentWidth) / 2;\n" +
                "                $blockContent.css(\"width\", maxBlockContentWidth + \"px\");\n" +
                "            } else {\n" +
                "                left = horizontalPadding;\n" +
                "                $blockContent.css(\"width\", windowWidth - horizontalPadding * 2);\n" +
                "            }\n\n" +
                "            $blockContent.css(\"left\", left + \"px\");\n\n" +
                "            var top = 0;\n" +
                "            var verticalPadding = 30;\n" +
                "            var wrapperHeight = $wrapper.innerHeight();\n" +
                "            var blockHeight = $blockContent.innerHeight();\n\n" +
                "            if (blockHeight + verticalPadding * 2 <= wrapperHeight) {\n" +
                "                top = (wrapperHeight - blockHeight) / 2 - verticalPadding;\n" +
                "            }\n\n" +
                "            $blockContent.css(\"top\", top + \"px\");\n" +
                "        }\n\n" +
                "        $(function () {\n" +
                "            setContentBlockPosition();\n" +
                "            window.onresize = setContentBlockPosition;\n" +
                "        });\n" +
                "    </script>\n"));
        }
        
        /// <summary>
        /// Same steps as the Head placeholder build. The resulting control sits inside the
        /// briefing-intro-content div, so the size of whatever the content page puts here drives
        /// the script's vertical centering.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_BriefingIntroUser_Content() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_BriefingIntroUser_Content = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_BriefingIntroUser_Content";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_BriefingIntroUser_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates[(object)"Calvanex_BriefingIntroUser_Content"]));
            }
            if ((this.__Template_Calvanex_BriefingIntroUser_Content != null)) {
                this.__Template_Calvanex_BriefingIntroUser_Content.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// Same steps as the Head placeholder build. This placeholder renders after the wrapper
        /// divs close and before the script, so its markup is not part of the centered block.
        /// </summary>
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_BriefingIntroUser_AfterBody() {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl;
            __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.Calvanex_BriefingIntroUser_AfterBody = __ctrl;
            __ctrl.TemplateControl = this;
            __ctrl.ID = "Calvanex_BriefingIntroUser_AfterBody";
            if ((this.ContentTemplates != null)) {
                this.__Template_Calvanex_BriefingIntroUser_AfterBody = ((System.Web.UI.ITemplate)(this.ContentTemplates[(object)"Calvanex_BriefingIntroUser_AfterBody"]));
            }
            if ((this.__Template_Calvanex_BriefingIntroUser_AfterBody != null)) {
                this.__Template_Calvanex_BriefingIntroUser_AfterBody.InstantiateIn(__ctrl);
            }
            return __ctrl;
        }
        
        /// <summary>
        /// FrameworkInitialize virtual method
        /// </summary>
        protected override void FrameworkInitialize() {
            // The base initialization runs first, and the string resource pointer is set before
            // __BuildControlTree. That way the parent master file name and the content template
            // builders are registered during framework initialization.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(BriefingIntroUserMasterPage.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
