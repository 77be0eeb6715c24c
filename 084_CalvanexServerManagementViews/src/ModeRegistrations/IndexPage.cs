/*
 * Renders the registration-mode settings screen as an MVC view page placed inside a shared master
 * page. The constructor records the view's path and, once per application domain, builds the file
 * dependency list kept in static fields. FrameworkInitialize then builds the control tree, adds
 * those dependencies and turns on request validation. The tree fills two master-page placeholders:
 * one with a fixed style block, and one with a render delegate. That delegate writes a POST form
 * around a heading and the output of the ModeRegistrationForm child action.
 */
namespace Calvanex.ServerManagement.Views.ModeRegistrations {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    using Calvanex.Domain.Catalogue;
    using System.Web.SessionState;
    using System.Web.Caching;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is set by the first instance constructed and every later instance skips
        /// the dependency setup.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Holds the wrapped dependency list built in the constructor; FrameworkInitialize
        /// registers this shared value on each request.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Backs AutoHandlers; because it is static, a value set through any instance is seen by
        /// all of them.
        /// </summary>
        private static int __autoHandlers;
        
        public IndexPage() {
            string[] dependencies;
            // Assigned on every construction, outside the one-time block, so each instance knows
            // its own virtual path.
            this.AppRelativeVirtualPath = "~/Views/ModeRegistrations/Index.aspx";
            if ((__initialized == false)) {
                // Exactly two entries: the master page and this view, so the page depends on both
                // files.
                dependencies = new string[2];
                // Kept exactly as written, site-root relative, while the view entry uses the ~
                // form.
                dependencies[0] = "/Views/Shared/Profile.master";
                dependencies[1] = "~/Views/ModeRegistrations/Index.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes go straight to the shared static field, not to per-instance state.
        /// </summary>
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the context profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// The master page file is set before the content templates are added, because each
        /// template is keyed by the id of a placeholder in that master.
        /// </summary>
        private void __BuildControlTree(Calvanex.ServerManagement.Views.ModeRegistrations.IndexPage __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            this.MasterPageFile = "/Views/Shared/Profile.master";
            this.InitializeCulture();
            // The "Calvanex_Profile_Css" placeholder gets the style block built by
            // __BuildControl__bctrl_35.
            this.AddContentTemplate("Calvanex_Profile_Css", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_35));
            // Only whitespace between the two content sections.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The "Calvanex_Profile_Content" placeholder gets its content through a render
            // delegate, not through child controls.
            this.AddContentTemplate("Calvanex_Profile_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_36));
        }
        
        private void __BuildControl__bctrl_35(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The whole stylesheet is added as one literal, so it is output as fixed text with
            // nothing computed per request. It styles a company counter, a virtual-scroll button,
            // a dialog layout and a cancel button in hover, active and focus states.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n\n        #companyCounter {\n            border-radius: 20px;\n            background-color: var(--color-bg-primary);\n            color: var(--color-text-white);\n            width: 24px;\n            height: 24px;\n            display: inline-block;\n            text-align: center;\n            line-height: 24px;\n            cursor: pointer;\n            font-family: sans-serif;\n            font-size: 11px;\n            margin-left: 8px;\n        }\n\n        #virtual-scroll-company-button {\n            color: var(--color-text-primary);\n            font-size: 13px;\n            height: 18px;\n            font-style: normal;\n            cursor: pointer;\n        }\n\n        .disabled-virtual-scroll {\n            pointer-events: none;\n        }\n\n        #companyCounter.disabled-virtual-scroll {\n            background-color: var(--color-bg-disabled);\n        }\n\n        #virtual-scroll-company-button.disabled-virtual-scroll {\n            color: var(--color-text-disabled);\n        }\n\n        .onlyFromListCompanyContainer {\n            display: inline-flex;\n            align-items: center;\n            gap: 30px;\n        }\n\n        .companySelectContainer {\n            display: inline-flex; \n            align-items: center;\n        }\n\n        .registration-fields tr.first th {\n            padding-top: 6px;\n        }\n\n        .calvanex-dialog-alternative .calvanex-dialog-buttonpane {\n            padding: 20px;\n            box-shadow: 4px 0px 8.87px 0px var(--color-box-shadow);\n            box-sizing: border-box;\n        }\n\n        .calvanex-dialog-buttonpane button.calvanex-button-alternative {\n            width: 130px;\n            height: 36px;\n            box-sizing: border-box;\n        }\n\n        .calvanex-dialog-alternative .calvanex-dialog-titlebar {\n            margin-top: 0px;\n        }\n\n        .calvanex-dialog-alternative .calvanex-dialog-title {\n            font-size: 22px;\n            font-style: normal;\n            font-weight: 500;\n            line-height: 100%;\n            color: var(--color-text-black);\n        }\n\n        .calvanex-dialog-alternative {\n            padding: 20px 0 0 0;\n            border: 0;\n        }\n\n        .calvanex-dialog-titlebar, \n        #virtual-scroll-company, \n        #virtual-scroll-tags {\n            padding-left: 20px;\n        }\n\n        .oks-virtual-scroll-toolbar {\n            padding-right: 20px;\n        }\n\n        .oks-scroll-item {\n            margin-right: 0px;\n        }\n\n        .calvanex-dialog-alternative #btnTitlebarWndMaximize,\n        .calvanex-dialog-alternative #btnTitlebarWndClose {\n            width: 24px;\n            height: 24px;\n            top: 20px;\n            mask-position: center;\n        }\n\n        .calvanex-dialog-alternative .calvanex-dialog-content {\n            margin-bottom: 0px;\n        }\n\n        #cancel-button {\n            color: var(--color-text-primary);\n            background-color: var(--color-bg-white);\n            border: 1px solid var(--color-border-primary);\n        }\n\n        #cancel-button:hover:not(:focus-visible) {\n            color: var(--color-text-white);\n            background-color: var(--color-bg-primary--hover);\n        }\n\n        #cancel-button:hover:not(:focus-visible, .disabled) i {\n            background-color: var(--color-icon-white);\n        }\n\n        #cancel-button:active {\n            background-color: var(--color-bg-white);\n        }\n\n        #cancel-button:active:focus {\n            background-color: var(--color-bg-white);\n            border-color: var(--color-border-primary);\n            color: var(--color-text-primary);\n        }\n\n        #cancel-button:focus-visible {\n            background-color: var(--color-bg-white);\n            border-color: var(--color-border-primary--focus);\n            color: var(--color-text-primary--focus);\n            outline: none;\n        }\n\n        #virtual-scroll-company-button:hover {\n            color: var(--color-text-primary--hover);\n        }\n\n        #virtual-scroll-company-button:active {\n            color: var(--color-text-primary--active);\n        }\n\n        #virtual-scroll-company-button:active:focus {\n            color: var(--color-text-primary--active);\n        }\n\n        #virtual-scroll-company-button:focus-visible {\n            color: var(--color-text-primary--focus);\n        }\n\n        #companyCounter:hover {\n            background-color: var(--color-bg-primary--hover);\n        }\n\n        #companyCounter:active {\n            background-color: var(--color-bg-primary--active);\n        }\n\n        #companyCounter:active:focus {\n            background-color: var(--color-bg-primary--active);\n        }\n\n        #companyCounter:focus-visible {\n            background-color: var(--color-bg-primary--focus);\n        }\n\n        calvanex-info-tooltip {\n            padding-left: 10px;\n        }\n    </style>\n"));
        }
        
        /// <summary>
        /// Writes straight to the output writer at render time, which is what allows the using
        /// block below to wrap the child action's output in the form.
        /// </summary>
        private void __Render__bctrl_36(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n\n    ");
            // The form posts to the Save action of the ModeRegistrations controller, with the id
            // "mode-registrations-form" and browser autocomplete turned off. Disposing the
            // returned object writes the closing form tag, so everything written inside the using
            // block ends up inside the form.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)((System.Web.Mvc.HtmlHelper<object>)(this.Html))), "Save", "ModeRegistrations", System.Web.Mvc.FormMethod.Post, new { id = "mode-registrations-form", autocomplete = "off" })) {
                __output.Write("<h1>");
                // The heading text comes from a localized resource property.
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.RegistrationMode);
                __output.Write("</h1>\n\n        ");
                // Runs the ModeRegistrationForm child action and writes its output at this point,
                // inside the open form, so the fields it renders are posted to Save.
                System.Web.Mvc.Html.ChildActionExtensions.RenderAction(((System.Web.Mvc.HtmlHelper)((System.Web.Mvc.HtmlHelper<object>)(this.Html))), "ModeRegistrationForm");
                
            }
            
        }
        
        /// <summary>
        /// The container calls __Render__bctrl_36 when it renders, instead of rendering child
        /// controls.
        /// </summary>
        private void __BuildControl__bctrl_36(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_36));
        }
        
        /// <summary>
        /// The order matters: the base initialization runs first, then the control tree is built,
        /// then the dependencies are registered, and request validation is turned on last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Request validation applies to the request collections when they are read later, for
            // example when the form is bound.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// A fixed constant that the framework uses to identify this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1503412926;
        }
    }
}
