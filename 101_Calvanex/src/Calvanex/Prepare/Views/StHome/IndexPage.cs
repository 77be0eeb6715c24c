/*
 * Renders the course-preparation home page as a Web Forms view on the MVC view page base, filling
 * five content placeholders of the SimpleLayoutPrepare master: head, scripts, styles, top-right
 * navigation and main content. The constructor computes the file dependency list once per type
 * into static fields, and FrameworkInitialize later builds the control tree from them. Each
 * placeholder gets a template whose control carries a render delegate, so HTML is written straight
 * to the output when the page renders. The StHomeIndexViewModel decides what is written:
 * registration type, course display type and integration flags pick the sorting, paging, expand
 * and exam-history blocks. Tracking and heatmap flags shape the inline script, and client
 * behaviour relies on knockout bindings plus the navbar switching functions emitted at the end.
 */
namespace Calvanex.Prepare.Views.StHome {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using Calvanex;
    using Calvanex.I18N;
    using Calvanex.Domain.Common;
    using Calvanex.Core.Mvc;
    using Calvanex.Core.Web;
    using Calvanex.Core.Data;
    
    using Calvanex.Prepare;
    using Calvanex.Prepare.ViewModels;
    
    using System.Web.Profile;
    using System.ComponentModel.DataAnnotations;
    using Calvanex.Web.Controllers;
    using System.Net.Mail;
    
    using Calvanex;
    using Calvanex.Prepare;
    using Calvanex.UI;
    using Calvanex.UI.Helpers;
    using Calvanex.Web;
    using Calvanex.Domain.Exam;
    
    using Calvanex.Prepare.ViewModels;


    /// <summary>
    /// The class is both an HTTP handler and an IRequiresSessionState marker, so ASP.NET loads
    /// read/write session state before the page runs. The view page base is typed to
    /// StHomeIndexViewModel, which the render methods below read through Model; a null model would
    /// throw on the first property access in the scripts region.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Prepare.ViewModels.StHomeIndexViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-type flag shared by every instance of this page; the constructor sets it only after
        /// the dependency list has been stored, so later instances skip rebuilding that list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Handed unchanged to SetStringResourcePointer in FrameworkInitialize with offset 0;
        /// nothing in this class assigns it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped form of the master page and view paths, built in the first constructor call and
        /// attached to each instance in FrameworkInitialize, so a change to either file ties back
        /// to this page type.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Static backing store for AutoHandlers, so a value written through one instance is read
        /// by all instances of this type.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Sets the page's own virtual path on every instance, but builds the static dependency
        /// list only on the first construction for this type.
        /// </summary>
        public IndexPage() {
            // ASP.NET resolves app-relative paths for this page against this value.
            this.AppRelativeVirtualPath = "~/Views/StHome/Index.aspx";
            if ((global::Calvanex.Prepare.Views.StHome.IndexPage.__initialized == false)) {
                // The master path is site-rooted while the view path is app-relative; both are
                // passed as they stand to GetWrappedFileDependencies.
                string[] dependencies = new string[] {
                        "/Views/Shared/SimpleLayoutPrepare.master",
                        "~/Views/StHome/Index.aspx"};
                // Stored before the flag below is set, so any instance that sees the flag true
                // also finds this field filled.
                global::Calvanex.Prepare.Views.StHome.IndexPage.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Prepare.Views.StHome.IndexPage.__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes go to the static field rather than instance state, so the value is
        /// shared across requests.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Prepare.Views.StHome.IndexPage.__autoHandlers;
            }
            set {
                global::Calvanex.Prepare.Views.StHome.IndexPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication that is serving the current request, taken from Context
        /// on each access.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile on each access; if the configured profile is of
        /// another type the cast throws InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Sets the master page, initializes culture, then registers one content template per
        /// master placeholder in a fixed order, with whitespace literals added to the page between
        /// them. Each template's builder calls one of the __BuildControl methods, which attaches
        /// the matching render delegate, so no child controls are parsed and all markup comes from
        /// the __Render methods.
        /// </summary>
        private void @__BuildControlTree(Calvanex.Prepare.Views.StHome.IndexPage @__ctrl) {

#line 3 "..\..\StHome\Index.aspx"
 // This runs from FrameworkInitialize, which precedes PreInit, the latest point at which ASP.NET
 // accepts a master page assignment.
 this.MasterPageFile = "/Views/Shared/SimpleLayoutPrepare.master"; 

#line default
#line hidden
            // Any culture an override sets here is in place before the render methods read the
            // localized resource strings.
            this.InitializeCulture();
            // Template keys must match ContentPlaceHolder IDs in the master; if the master has no
            // placeholder with a given ID, ASP.NET throws when it applies the templates.
            this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_92)));
            // In a content page only whitespace may sit outside the content templates, which is
            // why the literals added through this accessor hold nothing but newlines.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_93)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_94)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_TopRight", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_95)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_96)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Head region: writes only whitespace; the Page.Title assignment produces no markup of its
        /// own and instead sets the page title from the localized resource.
        /// </summary>
        private void @__Render__bctrl_92(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");

#line 6 "..\..\StHome\Index.aspx"
 Page.Title = Calvanex.I18N.Calvanex.Prepare.Title; 

#line default
#line hidden
        }
        
        /// <summary>
        /// SetRenderMethodDelegate makes the template's container call __Render__bctrl_92 instead
        /// of rendering children, so the head region's output comes only from that method.
        /// </summary>
        private void @__BuildControl__bctrl_92(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_92));
        }
        
        /// <summary>
        /// Scripts region. The extensions are rendered before the inline script, which uses
        /// calvanexTracking and addDemoMouseMovementsHeatmap.
        /// </summary>
        private void @__Render__bctrl_93(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // The prepare page's own script bundle is rendered first, ahead of the tracking bundle
            // and the optional heatmap bundle, all before the inline script element below.
            __output.Write("\n    ");
 Platform.RenderExtensions("/calvanex/prepare/js"); 

#line default
#line hidden

#line 8 "..\..\StHome\Index.aspx"
 // The tracking extension is rendered on every request. EnableUserTracking only decides whether
 // calvanexTracking.start is called below.
 Platform.RenderExtensions("/calvanex/calvanex-tracking/js"); 

#line default
#line hidden

#line 9 "..\..\StHome\Index.aspx"
 // AllowHeatmaps gates both this bundle and the inline addDemoMouseMovementsHeatmap call further
 // down, so that function is referenced only when its bundle has been emitted; with the flag false
 // neither appears.
 if (Model.AllowHeatmaps) { Platform.RenderExtensions("/calvanex/heatmap/js"); } 

#line default
#line hidden
            // The script element itself is written unconditionally, so the isMobile helper and the
            // DOM-ready handler exist even when tracking and heatmaps are both off.
            __output.Write("<script type=\"text/javascript\">\n        ");

#line 11 "..\..\StHome\Index.aspx"
 // When EnableUserTracking is false the whole start call, including every model value written
 // inside it, is left out of the page.
 if (Model.EnableUserTracking) { 

#line default
#line hidden
            // Wrapping start in $(document).ready delays it until the DOM is parsed, after the
            // tracking bundle rendered above has loaded.
            __output.Write(" \n            $(document).ready(function () {\n                calvanexTracking.start({\n                    redirectUrlIfUnauthorized: \"" +
                    "");

#line 14 "..\..\StHome\Index.aspx"
 // Builds the redirect target from the User action of AuthUser with an empty area, so the route
 // resolves outside any current area; returnUrl is the Index action of the current controller,
 // sending the user back to this page after authorization.
 __output.Write(Url.Action("User", "AuthUser", new { area = string.Empty, returnUrl = Url.Action("Index") })); 

#line default
#line hidden
            __output.Write("\",\n                    mouseMovementIntervalSeconds: \'");

#line 15 "..\..\StHome\Index.aspx"
 // Written between single quotes, so the script receives a string; for example a model value of 30
 // appears as '30', not the number 30.
 __output.Write(Model.MouseMovementIntervalSeconds); 

#line default
#line hidden
            __output.Write("\',\n                    userActivityIntervalSeconds: \'");

#line 16 "..\..\StHome\Index.aspx"
 // Same quoting as the mouse-movement interval: the user activity interval reaches the start
 // options as a string.
 __output.Write(Model.UserActivityIntervalSeconds); 

#line default
#line hidden
            // buildUniqueSelectorsForSiblingElements and source are fixed literals in the markup,
            // not model values; changing them means editing this string.
            __output.Write("\',\n                    buildUniqueSelectorsForSiblingElements: true,\n                " +
                    "    source: 0,\n                    nodeId: \'");

#line 18 "..\..\StHome\Index.aspx"
 // NodeId, ClientId and ClientVersion are each written between single quotes in turn, so each
 // reaches the start options as a string.
 __output.Write(Model.NodeId); 

#line default
#line hidden
            __output.Write("\',\n                    clientId: \'");

#line 19 "..\..\StHome\Index.aspx"
 __output.Write(Model.ClientId); 

#line default
#line hidden
            __output.Write("\',\n                    clientVersion: \'");

#line 20 "..\..\StHome\Index.aspx"
 __output.Write(Model.ClientVersion); 

#line default
#line hidden
            __output.Write("\',\n                    payload: {\n                        url: window.locati" +
                    "on.href,\n                        employeeId: \'");

#line 22 "..\..\StHome\Index.aspx"
 // The same ConcreteEmployeeId is passed below to the user settings partial; url is read from
 // window.location.href in the browser when the ready handler runs, not on the server.
 __output.Write(Model.ConcreteEmployeeId); 

#line default
#line hidden
            __output.Write("\'\n                    }\n                });\n            });\n        ");

#line 25 "..\..\StHome\Index.aspx"
 } 

#line default
#line hidden

#line 27 "..\..\StHome\Index.aspx"
 // Unlike the tracking call, this runs as soon as the browser parses the script element, not on
 // DOM ready, so it depends on the heatmap bundle having been rendered earlier in this same
 // region.
 if (Model.AllowHeatmaps) { 

#line default
#line hidden
            __output.Write("\n            addDemoMouseMovementsHeatmap(\'");

#line 28 "..\..\StHome\Index.aspx"
 // The hide and show labels are the first two arguments, each written between single quotes, and a
 // literal 0 follows as the third.
 __output.Write(Calvanex.I18N.Calvanex.Prepare.HideHeatmap); 

#line default
#line hidden
            __output.Write("\', \'");

#line 28 "..\..\StHome\Index.aspx"
 __output.Write(Calvanex.I18N.Calvanex.Prepare.ShowHeatmap); 

#line default
#line hidden
            __output.Write("\', 0);\n        ");

#line 29 "..\..\StHome\Index.aspx"
 } 

#line default
#line hidden
            // isMobile is declared at global scope, so any script on the page can call it. It only
            // delegates to $.Calvanex.isMobileDevice.
            __output.Write("\n\n        function isMobile() {\n            return $.Calvanex.isMobileDevice();\n " +
                    "       }\n\n        $(function () {\n            ");

#line 33 "..\..\StHome\Index.aspx"
 // Removing d-none from #user-settings happens inside a DOM-ready handler, so the element need not
 // exist yet when this script element is parsed; with ViewSettingsForUser false the handler body
 // is empty.
 if (Model.ViewSettingsForUser) { 

#line default
#line hidden
            __output.Write("\n                $(\'#user-settings\').removeClass(\'d-none\');\n            ");

#line 35 "..\..\StHome\Index.aspx"
 } 

#line default
#line hidden
            // Closes the DOM-ready handler and the single inline script element opened above.
            __output.Write("\n        });\n    </script>\n");
        }
        
        /// <summary>
        /// Binds the scripts region's container to __Render__bctrl_93.
        /// </summary>
        private void @__BuildControl__bctrl_93(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_93));
        }
        
        /// <summary>
        /// Styles region: the sub-navigation CSS bundle comes first, so the inline rules written
        /// next win over its rules of equal specificity by cascade order.
        /// </summary>
        private void @__Render__bctrl_94(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
 Platform.RenderExtensions("/calvanex/subnavbar/css"); 

#line default
#line hidden
            // Desktop layout: body hides overflow with a 900px minimum width, and .main-div is
            // absolutely placed 140px from the top to the bottom with its own vertical scroll, so
            // content scrolls inside it. The 961px queries test device width, not viewport width,
            // so shrinking a desktop window does not trigger them; on such devices they hide
            // desktop-only parts like .history-body and show .history-body-m. The landscape query
            // moves scrolling onto .wrapper and resets .main-div positioning.
            __output.Write("<style type=\"text/css\">   \n" +
                    "        .separated-line {\n" +
                    "            margin: 40px 0;\n" +
                    "        } \n" +
                    "\n" +
                    "        #qrcode img {\n" +
                    "            margin-left: auto;\n" +
                    "            margin-right: auto;\n" +
                    "        }              \n" +
                    "        \n" +
                    "        #qrcode {\n" +
                    "            margin: 0 auto;\n" +
                    "            margin-top: 0px;\n" +
                    "            margin-bottom: 0px;\n" +
                    "            display: table;\n" +
                    "        }\n" +
                    "\n" +
                    "        #head{\n" +
                    "            height: auto;\n" +
                    "            padding-left: 0;\n" +
                    "            padding-right: 0;\n" +
                    "        }\n" +
                    "\n" +
                    "        #main {\n" +
                    "            padding-top: 0;\n" +
                    "            font-family: Roboto, Sans-serif !important; \n" +
                    "        }\n" +
                    "\n" +
                    "        .main-div{\n" +
                    "            position: absolute;\n" +
                    "            top: 140px;\n" +
                    "            bottom: 0;\n" +
                    "            width: 100%; \n" +
                    "            overflow-y: auto;\n" +
                    "            background-color: #fdfdfd;\n" +
                    "        }\n" +
                    "\n" +
                    "        html, body {\n" +
                    "            height: 100%;\n" +
                    "            width: 100%;\n" +
                    "            margin: 0;\n" +
                    "            padding: 0;\n" +
                    "        }\n" +
                    "\n" +
                    "        body {\n" +
                    "            min-width: 900px;\n" +
                    "            overflow: hidden;\n" +
                    "        }\n" +
                    "\n" +
                    "        .sorted-by {\n" +
                    "            margin-bottom: 0px;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-dialog-titlebar {\n" +
                    "            display: flex;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-dialog-title {\n" +
                    "            margin-top: 3px;\n" +
                    "        }\n" +
                    "\n" +
                    "        .tab-container {\n" +
                    "            padding-bottom: 0px;\n" +
                    "        }\n" +
                    "\n" +
                    "        .tab-buttons button.cancel-button{\n" +
                    "            margin-left: 4px;\n" +
                    "        }\n" +
                    "\n" +
                    "        hr {\n" +
                    "            margin-top: 12px;\n" +
                    "            margin-bottom: 27px;\n" +
                    "        }\n" +
                    "\n" +
                    "        #topic-questions-content,\n" +
                    "        #expand-box,\n" +
                    "        .inline {\n" +
                    "            display: inline-block;\n" +
                    "        }\n" +
                    "\n" +
                    "        body > .wrapper {\n" +
                    "            position: relative;\n" +
                    "            width: 100%;\n" +
                    "            height: 100%;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-card-cell.first-cell .row {\n" +
                    "            margin-left: 0;\n" +
                    "            margin-right: 0;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-validation-error {\n" +
                    "            color: #f44336;\n" +
                    "        }\n" +
                    "\n" +
                    "        .employee-appointment {\n" +
                    "            width: 100% !important;\n" +
                    "            margin-top: 20px !important;\n" +
                    "            margin-bottom: 0 !important;\n" +
                    "        }\n" +
                    "\n" +
                    "        .virtual-scrolling-back {\n" +
                    "            display: flex;\n" +
                    "            margin: 20px auto 19px 22px;\n" +
                    "            \n" +
                    "        }\n" +
                    "\n" +
                    "        .arrow-icon {\n" +
                    "            background-image: url(/Content/Images/arrow-icon.svg);\n" +
                    "            width: 32px;\n" +
                    "            height: 32px;\n" +
                    "            cursor: pointer;\n" +
                    "            display:block;\n" +
                    "        }\n" +
                    "\n" +
                    "        .back-header {\n" +
                    "            width: 157px;\n" +
                    "            height: 15px;\n" +
                    "            margin: 8px 0 9px;\n" +
                    "            font-family: Roboto;\n" +
                    "            font-size: 11px;\n" +
                    "            font-weight: normal;\n" +
                    "            font-stretch: normal;\n" +
                    "            font-style: normal;\n" +
                    "            line-height: 1.82;\n" +
                    "            letter-spacing: 0.11px;\n" +
                    "            text-align: left;\n" +
                    "            color: #2d89dc;\n" +
                    "            cursor: pointer;\n" +
                    "        }\n" +
                    "\n" +
                    "        .tab-content {\n" +
                    "            height: 540px;\n" +
                    "        }\n" +
                    "\n" +
                    "        #qr-code-dialog {\n" +
                    "            width: auto;\n" +
                    "        }\n" +
                    "\n" +
                    "        #qr-codes-wrapper {\n" +
                    "            margin: 0 auto;\n" +
                    "            margin-top: 21px;\n" +
                    "            margin-bottom: 23px;\n" +
                    "            display: table;\n" +
                    "            overflow: hidden; \n" +
                    "        }\n" +
                    "\n" +
                    "        #static-qr-wrapper {\n" +
                    "            float:left;\n" +
                    "        }\n" +
                    "\n" +
                    "        #dynamic-qr-wrapper {\n" +
                    "            float:left;\n" +
                    "            margin-left: 21px;\n" +
                    "        }\n" +
                    "\n" +
                    "        .qrCodeCaption {\n" +
                    "            margin-top: 10px;\n" +
                    "        }\n" +
                    "\n" +
                    "        .history-body-m {\n" +
                    "            display: none;\n" +
                    "        }\n" +
                    "\n" +
                    "        #switch-view-m .dropdown .text {\n" +
                    "            font-size: 15px;\n" +
                    "            font-style: normal;\n" +
                    "            font-weight: 400;\n" +
                    "        }\n" +
                    "\n" +
                    "        #switch-view-m .dropdown .text[aria-expanded=\"true\"]\n" +
                    "        {\n" +
                    "            font-weight: 500;\n" +
                    "        }\n" +
                    "\n" +
                    "        #dropdownMenuButton-m,\n" +
                    "        #switch-view-m > .dropdown > .dropdown-menu {\n" +
                    "            width: 160px;\n" +
                    "        }\n" +
                    "\n" +
                    "        #switch-view-m .dropdown > .form-select-custom {\n" +
                    "            padding-left: 10px !important;\n" +
                    "            padding-top: 19px;\n" +
                    "            padding-bottom: 19px;\n" +
                    "        }\n" +
                    "\n" +
                    "        #switch-view-m .dropdown-menu.show {\n" +
                    "            margin-top: 8px !important;\n" +
                    "        }\n" +
                    "\n" +
                    "        #canchoose-container-m,\n" +
                    "        #switch-view-m\n" +
                    "        {\n" +
                    "            display: flex;\n" +
                    "            margin: 0;\n" +
                    "            padding: 0;\n" +
                    "            flex-direction: column;\n" +
                    "        }\n" +
                    "\n" +
                    "        #switch-view-m {\n" +
                    "            height: auto;\n" +
                    "        }\n" +
                    "\n" +
                    "        #canchoose-container-m > .dropdown > button.text\n" +
                    "        {\n" +
                    "            font-size: 13px;\n" +
                    "            font-style: normal;\n" +
                    "        }\n" +
                    "\n" +
                    "        #cabinet-switch-view-expand-box > a.expand-btn.btn,\n" +
                    "        #tree-main-content a.expand-btn.btn {\n" +
                    "            width: 114px !important;\n" +
                    "        }\n" +
                    "\n" +
                    "        @media only screen and (max-device-width: 961px) {\n" +
                    "            html, body {\n" +
                    "                min-width: auto;\n" +
                    "            }\n" +
                    "\n" +
                    "            #main {\n" +
                    "                top: 201px;\n" +
                    "                background-color: #fff;\n" +
                    "            }\n" +
                    "\n" +
                    "            #exam-history {\n" +
                    "                padding-top: 20px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #alternative-breadcrumb,\n" +
                    "            .more-info,\n" +
                    "            .catalogue-header > hr,\n" +
                    "            .history-head .line,\n" +
                    "            .history-body,\n" +
                    "            .filter-content,\n" +
                    "            #scrolling-courses-filter-modal,\n" +
                    "            #scrolling-selected-courses-filter-modal,\n" +
                    "            #scrolling-profiles-filter-modal,\n" +
                    "            #scrolling-selected-profiles-filter-modal,\n" +
                    "            .bottom-controls.min-row-size,\n" +
                    "            .action-exam-history-print-icon,\n" +
                    "            #topic-questions-content\n" +
                    "            {\n" +
                    "                display: none;\n" +
                    "            }\n" +
                    "\n" +
                    "            #pagination-cabinet-view-top {\n" +
                    "                display: none !important;\n" +
                    "            }\n" +
                    "\n" +
                    "            .main-content-div {\n" +
                    "                width: auto;\n" +
                    "                height: auto;\n" +
                    "            }\n" +
                    "\n" +
                    "            #search-container {\n" +
                    "                margin-top: 18px;\n" +
                    "                padding: 0;\n" +
                    "                border-radius: 4px;\n" +
                    "                border: solid 1px #919399;\n" +
                    "                box-shadow: none;\n" +
                    "                height: 36px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #search-container .bi-search {\n" +
                    "                background: url(/Content/Images/search_icon_m.svg) no-repeat 20px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #table-search-control {\n" +
                    "                height: 32px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #table-search-control::placeholder {\n" +
                    "                font-style: normal;\n" +
                    "            }\n" +
                    "\n" +
                    "            #expand-box > a,\n" +
                    "            #cabinet-switch-view-expand-box-m > a {\n" +
                    "                padding-left: 10px;\n" +
                    "                padding-right: 0;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 18px;\n" +
                    "                padding-top: 11px;\n" +
                    "                padding-bottom: 11px;\n" +
                    "                font-size: 15px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #cabinet-switch-view-expand-box-m > a {\n" +
                    "                white-space: nowrap;\n" +
                    "            }\n" +
                    "\n" +
                    "            #cabinet-switch-view-expand-box > a.expand-btn.btn,\n" +
                    "            #tree-main-content a.expand-btn.btn {\n" +
                    "                width: 137px !important;\n" +
                    "            }\n" +
                    "\n" +
                    "            .btn-chevron-up {\n" +
                    "                background-image: url(/Content/Images/close_card_icon_24.svg);\n" +
                    "            }\n" +
                    "\n" +
                    "            .btn-chevron-down {\n" +
                    "                background-image: url(/Content/Images/open_card_icon_24.svg);\n" +
                    "            }\n" +
                    "\n" +
                    "            #tree-main-content .catalogue-header {\n" +
                    "                padding-top: 0px;\n" +
                    "                padding-bottom: 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #tree-main-content .catalogue-header > .row,\n" +
                    "            #tree-main-content .catalogue-header > .row > .col-8 {\n" +
                    "                all: unset;\n" +
                    "            }\n" +
                    "\n" +
                    "            #tree-main-content .catalogue-header > .row > .col-4 {\n" +
                    "                all: unset;\n" +
                    "            }\n" +
                    "\n" +
                    "            .catalogue-header-text {\n" +
                    "                font-size: 15px;\n" +
                    "                font-weight: 500;\n" +
                    "                color: #212529;\n" +
                    "                line-height: 20px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .history-body-m {\n" +
                    "                display: initial;\n" +
                    "            }\n" +
                    "\n" +
                    "            .history-head .history-title {\n" +
                    "                margin: 0;\n" +
                    "                color: #212529;\n" +
                    "                font-size: 15px;\n" +
                    "                font-style: normal;\n" +
                    "                font-weight: 500;\n" +
                    "            }\n" +
                    "\n" +
                    "            #history-content .exam-history-table {\n" +
                    "                margin: 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #exam-history-block {\n" +
                    "                margin: 18px 0 16px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .history-body-m.body {\n" +
                    "                border: none;\n" +
                    "                padding-top: 18px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .history-body-m > div {\n" +
                    "                gap: 10px;\n" +
                    "                display: flex;\n" +
                    "                flex-direction: column;\n" +
                    "            }\n" +
                    "\n" +
                    "            .panel-item {\n" +
                    "                flex-direction: column;\n" +
                    "                gap: 15px;\n" +
                    "                display: flex;\n" +
                    "                border-radius: 8px;\n" +
                    "                background: var(--main-color-bg, #FFF);\n" +
                    "                box-shadow: 0px 6px 12px 0px rgba(0, 0, 0, 0.08);\n" +
                    "                padding: 20px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .caption-text {\n" +
                    "                color: #919399;\n" +
                    "                font-size: 13px;\n" +
                    "                font-style: normal;\n" +
                    "                font-weight: 400;\n" +
                    "                line-height: 18px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .value-text {\n" +
                    "                color: #212529;\n" +
                    "                font-size: 15px;\n" +
                    "                font-style: normal;\n" +
                    "                font-weight: 500;\n" +
                    "                line-height: 20px;\n" +
                    "                margin: 4px 0 0;\n" +
                    "                letter-spacing: 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            .large-value-text {\n" +
                    "                font-size: 17px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .action-exam-history-proctoring-nodata-icon {\n" +
                    "                margin: 0;\n" +
                    "                width: 20px;\n" +
                    "                height: 20px;\n" +
                    "                background-position: -6px -6px;\n" +
                    "\n" +
                    "            }\n" +
                    "\n" +
                    "            .mobile-paging-buttons {\n" +
                    "                padding-top: 10px;\n" +
                    "                padding-bottom: 16px;\n" +
                    "                gap: 20px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .btn.calvanex-btn.back-page, \n" +
                    "            .btn.calvanex-btn.next-page {\n" +
                    "                width: 100%;\n" +
                    "                min-width: 130px;\n" +
                    "                border-radius: 4px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .green {\n" +
                    "                color: #00C853;\n" +
                    "            }\n" +
                    "\n" +
                    "            .red {\n" +
                    "                color: #F44336;\n" +
                    "            }\n" +
                    "\n" +
                    "            #expand-box {\n" +
                    "                display: block;\n" +
                    "            }\n" +
                    "\n" +
                    "            #pagination-cabinet-view-bottom.sorted-by {\n" +
                    "                margin-left: 0;\n" +
                    "                padding-left: 0;\n" +
                    "            }\n" +
                    "            .sorted-by {\n" +
                    "                margin-left: 0px;\n" +
                    "                padding-left: 0px;\n" +
                    "            }\n" +
                    "            .virtual-scroll-buttons.buttons {\n" +
                    "                flex-direction: column;\n" +
                    "                align-items: flex-start !important;\n" +
                    "            }\n" +
                    "            .calvanex-dialog-title {\n" +
                    "                margin-top: 0;\n" +
                    "            }\n" +
                    "            .calvanex-dialog-alternative .calvanex-dialog-titlebar-close {\n" +
                    "                height: 24px;\n" +
                    "                width: 24px;\n" +
                    "                background: url(/Content/Images/close_icon_gray.svg) no-repeat;\n" +
                    "            }\n" +
                    "            .calvanex-dialog-alternative .calvanex-dialog-titlebar {\n" +
                    "                flex-wrap: wrap;\n" +
                    "                height: inherit;\n" +
                    "                align-items: center;\n" +
                    "                margin-bottom: 15px;\n" +
                    "                margin-top: -2px;\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        @media only screen and (orientation: landscape) and (max-device-width: 961px) {\n" +
                    "            .wrapper {\n" +
                    "                position: absolute;\n" +
                    "                top: unset;\n" +
                    "                bottom: 0;\n" +
                    "                overflow-y: auto;\n" +
                    "            }\n" +
                    "            .main-div {\n" +
                    "\t             position: initial;  \n" +
                    "            }\n" +
                    "            #tree-main-content .catalogue-header {\n" +
                    "                padding-top: 0;\n" +
                    "                padding-bottom: 0;\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "    </style>\n");
        }
        
        /// <summary>
        /// Binds the styles region's container to __Render__bctrl_94.
        /// </summary>
        private void @__BuildControl__bctrl_94(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_94));
        }
        
        /// <summary>
        /// Top-right region: renders the desktop and mobile sub-navigation partials one after the
        /// other, so both sets of markup are always present and CSS chooses which one shows.
        /// </summary>
        private void @__Render__bctrl_95(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
 Html.RenderPartial("SubNavbarTemplate"); 

#line default
#line hidden

#line 44 "..\..\StHome\Index.aspx"
 // The Turn script pairs each desktop navbar element with its mobile twin by appending or
 // stripping the "-m" suffix on the element id, so IDs in these two partials must follow that
 // pattern.
 Html.RenderPartial("SubNavbarTemplate_m"); 

#line default
#line hidden
        }
        
        /// <summary>
        /// Binds the top-right region's container to __Render__bctrl_95.
        /// </summary>
        private void @__BuildControl__bctrl_95(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_95));
        }
        
        /// <summary>
        /// Main content: breadcrumb, search header, course templates, then the view-switching,
        /// sorting, expand and paging controls chosen by the model, followed by user settings, the
        /// course list, an optional bottom pager, exam history and the navbar switching script.
        /// Everything down to the user settings partial sits inside #all-courses, the block the
        /// Turn functions show and hide.
        /// </summary>
        private void @__Render__bctrl_96(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    \n        <!--Функционал временно отключён по согласованию в рамках" +
                    " задачи http://tracker.example/redmine/issues/22951 -->\n        <div style=\"display: n" +
                    "one\">\n            \n            \n            \n        </div> \n     \n" +
                    "\n    <div id=\"all-courses\">\n        <div id=\"alternative-breadcrumb\" class=" +
                    "\"px-0\">\n            ");
 // Html.Action runs the ShowAlternativeBreadcrumb child action of the current controller with
 // uiLocale as a route value and writes its result here; the 961px device rules hide the
 // #alternative-breadcrumb container.
 __output.Write(Html.Action("ShowAlternativeBreadcrumb", new { uiLocale = Model.UILocale })); 

#line default
#line hidden
            __output.Write("\n        </div>\n" +
                    "        <div id=\"tree-main-content\" class=\"container-fluid px-0 page-background\">\n" +
                    "            <div class=\"catalogue-header container-fluid px-0\">\n" +
                    "            <div class=\"row title-row\">\n" +
                    "                <div class=\"col-8 align-self-end title-col\">\n" +
                    "                    <span class=\"catalogue-header-text\">");
 // The header text is a localized resource read at render time, so it follows the culture in
 // effect for the request.
 __output.Write(Calvanex.I18N.Calvanex.Prepare.SelectCourseForPrepare); 

#line default
#line hidden
            // The search box binds to searchPattern with valueUpdate afterkeydown, so knockout
            // updates the observable on each key press rather than when the input loses focus.
            __output.Write("</span>\n" +
                    "                </div>\n" +
                    "                <div class=\"col-4 search-col\">\n" +
                    "                    <div id=\"search-container\" class=\"search-container\">\n" +
                    "                        <div class=\"input-group\">\n" +
                    "                            <input id=\"table-search-control\"\r\n" +
                    "                                   type=\"text\" \r\n" +
                    "                                   autocomplete=\"off\"\r\n" +
                    "                                   class =\"form-control search-control\"\r\n" +
                    "                                   aria-label=\"placeholder\"\r\n" +
                    "                                   data-bind=\"value: searchPattern, valueUpdate:\'afterkeydown\'\">\n" +
                    "                            <div class=\"bi-search-wrap\">\n" +
                    "                                <div class=\"bi bi-search\"></div>\n" +
                    "                            </div>\n" +
                    "                        </div>\n" +
                    "                    </div>\n" +
                    "                </div>\n" +
                    "            </div>\n" +
                    "            <hr>\n" +
                    "\n" +
                    "            ");
 // Course templates are rendered inside the catalogue header, after the hr that separates the
 // title row from the controls.
 Html.RenderPartial("CatalogueNewTemplates"); 

#line default
#line hidden
            // Opens the container that holds whichever control blocks the following conditions
            // select.
            __output.Write("<div>\n                ");

#line 80 "..\..\StHome\Index.aspx"
 // View-switch block: requires UrfoClosed, ShowAll and neither SCORM nor shared integration. With
 // exactly those values the expand-box block below and the bottom pager also render, while the
 // cabinet-view block does not, since that one needs List. Menu clicks pass the option's index, so
 // choosing the second view option calls $root.Mode(1) and the second sort option calls
 // $root.SortOrderDirection(1).
 if(Model.RegistrationType == Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType.UrfoClosed 
                    && Model.CourseDisplayType == Calvanex.Domain.LearningCenter.NotPersisted.PreparationCourseDisplayType.ShowAll 
                    && !Model.IsScormIntegration && !Model.IsSharedIntegration) 
              { 

#line default
#line hidden
            __output.Write("<div id=\"canchoose-container\" data-bind=\"stopBinding: true\" class=\"inline show-desktop\">\n" +
                    "                    <div id=\"switch-view\" class=\"sorted-by pagination-bindable\">\n" +
                    "                        <div class=\"form-title\" data-bind=\"text: $.i18n.t(\'switchView\')\"></div>\n" +
                    "                        <div class=\"dropdown navbar-nav me-auto nav-select-list align-bottom\">\n" +
                    "                            <button class=\"form-select-custom btn text\" type=\"button\" id=\"dropdownMenuButton\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\" data-bind=\"text: currentSortField\"></button>\n" +
                    "                            <div class=\"dropdown-menu\" aria-labelledby=\"dropdownMenuButton\">\n" +
                    "                                <!-- ko foreach: sortOptions -->\n" +
                    "                                    <a class=\"dropdown-item text\" data-bind=\"text: $data, click: function(){ $root.Mode($index()) }\"></a>\n" +
                    "                                <!-- /ko -->\n" +
                    "                            </div>\n" +
                    "                        </div>\n" +
                    "                        <div id=\"cabinet-switch-view\" class=\"inline\">\n" +
                    "                            <div class=\"form-title\" data-bind=\"text: $.i18n.t(\'sorting\')\"></div>\n" +
                    "                            <div class=\"dropdown navbar-nav me-auto nav-select-list inline\">\n" +
                    "                                <button class=\"form-select-custom btn text\" type=\"button\" id=\"dropdownCabinetSwitchSortingMenuButton\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\" data-bind=\"text: currentSortOrderField\"></button>\n" +
                    "                                <div class=\"dropdown-menu\" aria-labelledby=\"dropdownCabinetSwitchSortingMenuButton\">\n" +
                    "\t                            <!-- ko foreach: sortOrderOptions -->\n" +
                    "\t                            <a class=\"dropdown-item text\" data-bind=\"text: $data, click: function(){ $root.SortOrderDirection($index()) }\"></a>\n" +
                    "\t                            <!-- /ko -->\n" +
                    "                                </div>\n" +
                    "                            </div>\n" +
                    "                            <div id=\"cabinet-switch-view-expand-box\" class=\"inline expand-box\">\n" +
                    "                                <a class=\"expand-btn btn text sort-options\"\r\n" +
                    "                                    data-bind=\"\r\n" +
                    "                                        click: function() { toggleAllExpand(!allExpanded()) },\r\n" +
                    "                                        attr: { \'class\': allExpandedClass },\r\n" +
                    "                                        text: allExpandedText\"> \n" +
                    "                                </a>\n" +
                    "                            </div>\n" +
                    "                        </div>\n" +
                    "                        <div id=\"pagination-cabinet-view-top\" class=\"inline\" style=\"float: right\">\n" +
                    "                            ");
 // The top pager sits inside the desktop view-switch block; the 961px device rules hide
 // #pagination-cabinet-view-top with !important.
 Html.RenderPartial("Pagination"); 

#line default
#line hidden
            // The mobile copy of the view-switch controls starts with d-none and show-mobile and
            // repeats the same knockout bindings as the desktop copy.
            __output.Write("</div>\n" +
                    "                    </div>\n" +
                    "                </div>\n" +
                    "                <div id=\"canchoose-container-m\" data-bind=\"stopBinding: true\" class=\"show-mobile d-none\">\n" +
                    "                    <div id=\"switch-view-m\" class=\"sorted-by pagination-bindable\">\n" +
                    "                        <div class=\"dropdown navbar-nav me-auto nav-select-list align-bottom\">\n" +
                    "                            <button class=\"form-select-custom btn text\" type=\"button\" id=\"dropdownMenuButton-m\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\" data-bind=\"text: currentSortField\"></button>\n" +
                    "                            <div class=\"dropdown-menu\" aria-labelledby=\"dropdownMenuButton\">\n" +
                    "                                <!-- ko foreach: sortOptions -->\n" +
                    "                                    <a class=\"dropdown-item text\" data-bind=\"text: $data, click: function(){ $root.Mode($index()) }\"></a>\n" +
                    "                                <!-- /ko -->\n" +
                    "                            </div>\n" +
                    "                        </div>\n" +
                    "                        <div id=\"cabinet-switch-view-m\" class=\"inline\">\n" +
                    "                            <div id=\"cabinet-switch-view-expand-box-m\" class=\"expand-box\">\n" +
                    "                                <a class=\"expand-btn btn text sort-options\"\r\n" +
                    "                                    data-bind=\"\r\n" +
                    "                                        click: function() { toggleAllExpand(!allExpanded()) },\r\n" +
                    "                                        attr: { \'class\': allExpandedClass },\r\n" +
                    "                                        text: allExpandedText\"> \n" +
                    "                                </a>\n" +
                    "                            </div>\n" +
                    "                            <div class=\"dropdown navbar-nav me-auto nav-select-list inline\">\n" +
                    "                                <button class=\"form-select-custom btn text\" type=\"button\" id=\"dropdown-cabinet-switch-sorting-menu-button-m\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\" data-bind=\"text: currentSortOrderField\"></button>\n" +
                    "                                <div class=\"dropdown-menu\" aria-labelledby=\"dropdown-cabinet-switch-sorting-menu-button-m\">\n" +
                    "                                <!-- ko foreach: sortOrderOptions -->\n" +
                    "                                <a class=\"dropdown-item text\" data-bind=\"text: $data, click: function(){ $root.SortOrderDirection($index()) }\"></a>\n" +
                    "                                <!-- /ko -->\n" +
                    "                                </div>\n" +
                    "                            </div>\n" +
                    "                        </div>\n" +
                    "                    </div>\n" +
                    "                </div>\n" +
                    "                <div id=\"topic-questions-content\"></div>\n" +
                    "            ");
 } 

#line default
#line hidden

#line 151 "..\..\StHome\Index.aspx"
 // Expand-box block: shown when the registration type is not UrfoClosed, or the display type is
 // Tree or ShowAll, or either integration flag is set. For UrfoClosed with List and no
 // integrations every term is false, and the cabinet-view block below takes its place; for any
 // other registration type this block is the only one of the three that renders.
 if(Model.RegistrationType != Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType.UrfoClosed 
                      || Model.CourseDisplayType == Calvanex.Domain.LearningCenter.NotPersisted.PreparationCourseDisplayType.Tree 
                      || Model.CourseDisplayType == Calvanex.Domain.LearningCenter.NotPersisted.PreparationCourseDisplayType.ShowAll 
                      || Model.IsScormIntegration
                      || Model.IsSharedIntegration) 
              { 

#line default
#line hidden
            // Each click calls toggleAllExpand with the negation of allExpanded(), so clicks
            // alternate between expanding and collapsing; the class and label follow
            // allExpandedClass and allExpandedText.
            __output.Write("<div id=\"expand-box\" class=\"inline expand-box\">\n" +
                    "                    <a class=\"expand-btn btn text sort-options\"\r\n" +
                    "                        data-bind=\"\r\n" +
                    "                            click: function() { toggleAllExpand(!allExpanded()) },\r\n" +
                    "                            attr: { \'class\': allExpandedClass },\r\n" +
                    "                            text: allExpandedText\"> \n" +
                    "                    </a>\n" +
                    "                </div>\n" +
                    "            ");
 } 

#line default
#line hidden

#line 163 "..\..\StHome\Index.aspx"
 // Cabinet-view block: UrfoClosed, List and no integration. Since it needs List and the
 // view-switch block needs ShowAll, the two never render together, and for these same values the
 // expand-box condition above is false.
 if(Model.RegistrationType == Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType.UrfoClosed 
                && !Model.IsScormIntegration
                && !Model.IsSharedIntegration
                && Model.CourseDisplayType == Calvanex.Domain.LearningCenter.NotPersisted.PreparationCourseDisplayType.List) 
              { 

#line default
#line hidden
            // Sorting and expand controls for the list view, without a view switch; the sort menu
            // again passes the clicked option's index to $root.SortOrderDirection.
            __output.Write("<div id=\"cabinet-view\" class=\"sorted-by inline pagination-bindable\">\n" +
                    "                    <div class=\"form-title\" data-bind=\"text: $.i18n.t(\'sorting\')\"></div>\n" +
                    "                    <div class=\"dropdown navbar-nav me-auto nav-select-list\">\n" +
                    "                       <button class=\"form-select-custom btn text\" type=\"button\" id=\"dropdownCabinetSortingMenuButton\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\" data-bind=\"text: currentSortOrderField\"></button>\n" +
                    "                       <div class=\"dropdown-menu\" aria-labelledby=\"dropdownCabinetSortingMenuButton\">\n" +
                    "\t                    <!-- ko foreach: sortOrderOptions -->\n" +
                    "\t                    <a class=\"dropdown-item text\" data-bind=\"text: $data, click: function(){ $root.SortOrderDirection($index()) }\"></a>\n" +
                    "\t                    <!-- /ko -->\n" +
                    "                       </div>\n" +
                    "                    </div>\n" +
                    "                    <div id=\"cabinet-expand-box\" class=\"inline expand-box\">\n" +
                    "                        <a class=\"expand-btn btn text sort-options\"\r\n" +
                    "                            data-bind=\"\r\n" +
                    "                                click: function() { toggleAllExpand(!allExpanded()) },\r\n" +
                    "                                attr: { \'class\': allExpandedClass },\r\n" +
                    "                                text: allExpandedText\"> \n" +
                    "                        </a>\n" +
                    "                    </div>\n" +
                    "                    ");
 // The list view's top pager is rendered inside #cabinet-view, next to the sorting and expand
 // controls.
 Html.RenderPartial("Pagination"); 

#line default
#line hidden
            __output.Write("</div>\n            ");
 } 

#line default
#line hidden
            // Closes the control container and the catalogue header.
            __output.Write("</div>\n        </div>\n            ");

#line 187 "..\..\StHome\Index.aspx"
 // Builds a new UserFieldsViewModel holding only the employee ID and additional-properties map
 // instead of passing the page model; it renders regardless of the page flags.
 Html.RenderPartial("PartialUserSettings", new UserFieldsViewModel {
                EmployeeId = Model.ConcreteEmployeeId, 
                EmployeeAdditionalPropertiesMap = Model.EmployeeAdditionalPropertiesMap
            }); 

#line default
#line hidden
 // The course list partial renders for every combination of flags, after the user settings.
 Html.RenderPartial("PrepareCoursesList"); 

#line default
#line hidden

#line 191 "..\..\StHome\Index.aspx"
 // Bottom pager: the outer test needs UrfoClosed with no integration, the inner test List or
 // ShowAll; for example UrfoClosed with Tree passes the outer test but fails the inner one, so no
 // bottom pager appears.
 if(Model.RegistrationType == Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType.UrfoClosed
                && !Model.IsScormIntegration
                && !Model.IsSharedIntegration) 
              { 

#line default
#line hidden

#line 193 "..\..\StHome\Index.aspx"
 if(Model.CourseDisplayType == Calvanex.Domain.LearningCenter.NotPersisted.PreparationCourseDisplayType.List
                  || Model.CourseDisplayType == Calvanex.Domain.LearningCenter.NotPersisted.PreparationCourseDisplayType.ShowAll) 
                { 

#line default
#line hidden
            // The bottom pager is wrapped in its own stopBinding container, as the view-switch
            // blocks above are.
            __output.Write("<div data-bind=\"stopBinding: true\">\n" +
                    "                    <div id=\"pagination-cabinet-view-bottom\" class=\"sorted-by pagination-bindable\">\n" +
                    "                        ");
 Html.RenderPartial("Pagination"); 

#line default
#line hidden
            __output.Write("</div>\n                </div>\n            ");
 }} 

#line default
#line hidden
            // Closes #tree-main-content and #all-courses; the exam history block below sits
            // outside #all-courses, so Turn can show one while hiding the other.
            __output.Write("</div>\n    </div>\n\n    ");

#line 205 "..\..\StHome\Index.aspx"
 // Exam history renders only for UrfoClosed and starts hidden with d-none; the Turn functions
 // emitted under the same condition remove that class when its navbar item is chosen.
 if(Model.RegistrationType == Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType.UrfoClosed) 
    { 

#line default
#line hidden
            __output.Write("<div id=\"exam-history\" class=\"d-none\">\n            ");
 // The ExamHistory partial renders inside the hidden wrapper, so its markup exists from page load
 // even while it is not visible.
 Html.RenderPartial("ExamHistory");  
            __output.Write("</div>\n    ");
 } 

#line default
#line hidden
            // These queries test viewport width, unlike the device-width rules in the styles
            // region. For example at a 1200px viewport only the 1250px rule applies, so only cards
            // under .with-progress wrap their rows; at 1100px every card row wraps, and at 961px
            // or below the first cell's flex basis is reset. The ::-ms-clear rule hides the clear
            // button some browsers add to the search input.
            __output.Write("<style>\n" +
                    "        #table-search-control::-ms-clear {\n" +
                    "            display: none;\n" +
                    "        }\n" +
                    "\n" +
                    "        @media (max-width: 1250px) {\n" +
                    "            .with-progress .calvanex-card-item .calvanex-card-row {\n" +
                    "                flex-wrap: wrap;\n" +
                    "            }\n" +
                    "            .with-progress .first-cell {\n" +
                    "                flex-basis: 100%;\n" +
                    "                padding-bottom: 5px;\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        @media (max-width: 1185px) {\n" +
                    "            .calvanex-card-item .calvanex-card-row {\n" +
                    "                flex-wrap: wrap;\n" +
                    "            }\n" +
                    "            .first-cell {\n" +
                    "                flex-basis: 100%;\n" +
                    "                padding-bottom: 5px;\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        @media screen and (max-width: 961px) {\n" +
                    "            .first-cell {\n" +
                    "                flex-basis: inherit;\n" +
                    "            }\n" +
                    "        }\n" +
                    "    </style>\n" +
                    "    ");

#line 237 "..\..\StHome\Index.aspx"
 // Uses the same UrfoClosed test as the exam history block, so the switching functions are emitted
 // exactly when #exam-history exists.
 if(Model.RegistrationType == Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType.UrfoClosed) 
    { 

#line default
#line hidden
            // Turn picks the desktop and mobile twin of the clicked item: inside
            // .sub-navbar-container-m it drops the last two characters, turning
            // 'exam-history-href-m' into 'exam-history-href'; otherwise it appends '-m'.
            // TurnDesktop marks the parent selected, toggles #all-courses against #exam-history
            // and calls setCourseFilterView for the three course items only. TurnMobile returns
            // early when no twin was found, since [0] of an empty jQuery set is undefined, handles
            // two mobile IDs, and swaps the SVG fills between white and #2D89DC.
            __output.Write(@"<script type=""text/javascript"">
            function Turn(element) {

                var desctopElement, mobileElement = element;

                if ($(element).closest('.sub-navbar-container-m').length > 0) {
                    mobileElement = element;
                    desctopElement = $('#' + element.id.substring(0, element.id.length - 2))[0];
                } else {
                    desctopElement = element;
                    mobileElement = $('#' + element.id + '-m')[0];
                }

                TurnDesktop(desctopElement);
                TurnMobile(mobileElement);
            }

            function TurnDesktop(element) {

                var allCoursesContent = $('#all-courses').last();
                var examhistoryContent = $('#exam-history').last();
                var allCoursesHref = $('#all-courses-href').last();
                var passEndMonthCoursesHref = $('#pass-end-month-courses-href').last();
                var passEndYearCoursesHref = $('#pass-end-year-courses-href').last();
                var examHistoryHref = $('#exam-history-href').last();

                $(element.parentElement).addClass(""sub-navbar-item-select"");

                if (element.id === 'all-courses-href') {
                    allCoursesContent.removeClass(""d-none"");
                    examhistoryContent.addClass(""d-none"");
                    examHistoryHref.parent().removeClass(""sub-navbar-item-select"");
                    passEndMonthCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                    passEndYearCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                    setCourseFilterView(element.id);
                }

                if (element.id === 'pass-end-month-courses-href') {
                    allCoursesContent.removeClass(""d-none"");
                    examhistoryContent.addClass(""d-none"");
                    examHistoryHref.parent().removeClass(""sub-navbar-item-select"");
                    allCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                    passEndYearCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                    setCourseFilterView(element.id);
                }

                if (element.id === 'pass-end-year-courses-href') {
                    allCoursesContent.removeClass(""d-none"");
                    examhistoryContent.addClass(""d-none"");
                    examHistoryHref.parent().removeClass(""sub-navbar-item-select"");
                    allCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                    passEndMonthCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                    setCourseFilterView(element.id);
                }

                if (element.id === 'exam-history-href') {
                    examhistoryContent.removeClass(""d-none"");
                    allCoursesContent.addClass(""d-none"");
                    allCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                    passEndMonthCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                    passEndYearCoursesHref.parent().removeClass(""sub-navbar-item-select"");
                }
            }

            function TurnMobile(element) {

                if (element === undefined) {
                    return;
                }

                var allCoursesContent = $('#all-courses').last();
                var examhistoryContent = $('#exam-history').last();

                var allCoursesHref = $('#all-courses-href-m').last();
                var examHistoryHref = $('#exam-history-href-m').last();

                var allCoursesSvg = $('#all-courses-svg path');
                var examHistorySvg = $('#exam-history-svg path');

                $(element).addClass(""sub-navbar-item-select"");

                if (element.id === 'all-courses-href-m') {
                    allCoursesContent.removeClass(""d-none"");
                    examhistoryContent.addClass(""d-none"");

                    allCoursesSvg.attr(""fill"", ""white"");
                    examHistorySvg.attr(""fill"", ""#2D89DC"");

                    examHistoryHref.removeClass(""sub-navbar-item-select"");
                    setCourseFilterView(element.id);
                }

                if (element.id === 'exam-history-href-m') {
                    examhistoryContent.removeClass(""d-none"");
                    allCoursesContent.addClass(""d-none"");

                    allCoursesSvg.attr(""fill"", ""#2D89DC"");
                    examHistorySvg.attr(""fill"", ""white"");

                    allCoursesHref.removeClass(""sub-navbar-item-select"");
                }
            }
        </script>
    "); 

#line default
#line hidden

#line 359 "..\..\StHome\Index.aspx"
 } 

#line default
#line hidden
        }
        
        /// <summary>
        /// Binds the main content region's container to __Render__bctrl_96.
        /// </summary>
        private void @__BuildControl__bctrl_96(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_96));
        }
        
        /// <summary>
        /// Runs the base initialization first, then builds the control tree, which sets the master
        /// page and adds the templates, then attaches the shared file dependencies. ValidateInput
        /// is called last, so request validation applies to the form, query string and cookie
        /// collections when they are next read.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Passes the static string resource field with offset 0 to the base page before any
            // control is built.
            base.SetStringResourcePointer(global::Calvanex.Prepare.Views.StHome.IndexPage.__stringResource, 0);
            @__BuildControlTree(this);
            // Uses the list the constructor stored statically, so every instance reports the same
            // two file dependencies.
            this.AddWrappedFileDependencies(global::Calvanex.Prepare.Views.StHome.IndexPage.__fileDependencies);
            // Accessing Request.Form, QueryString or Cookies after this point raises
            // HttpRequestValidationException if a value fails ASP.NET's request validation.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant for every instance; ASP.NET uses this value to identify the
        /// page type, for example in view state.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1331632159;
        }
    }
}
