/*
 * Defines three page classes named IndexPage, one each for the competition start popup, the
 * competition appearance settings form and the competition chart, each bound to its own view model
 * through CalvanexViewPage. All three follow the same life cycle: the constructor stores the
 * master page and the page file as dependencies once per class in static fields, and
 * FrameworkInitialize then builds the control tree, attaches those dependencies and turns on
 * request input validation. Building the tree sets the master page, calls InitializeCulture and
 * registers one template builder for each named content region of the master. Each builder hooks a
 * render method onto its container, and those render methods write HTML and script straight to the
 * output, reading the model, route URLs and localized resource strings as they go.
 */
namespace Calvanex.Competition.Views.Competition {
    #line 1 "Views/Competition/Index.aspx"
    
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
   
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    using Calvanex.Competition.ViewModels;
    
    #line 1 "Views/Competition/Index.aspx"
    using Calvanex.Core.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "Views/Competition/Index.aspx"
    using Calvanex.I18N;
    
    #line default
    #line hidden
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    /// Start page shown inside the Popup master. It renders the start link for the model's
    /// competition type and reports a model error. It also polls the server to relabel the link
    /// and, for synchronous competitions, to enable or disable it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<CompetitionIndexViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #line 32 "Views/Competition/Index.aspx"
        /// <summary>
        /// Static, so every instance of this class shares it. The constructor builds the dependency
        /// list only while this is false and then sets it, so later instances reuse the stored
        /// list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static bool @__initialized;
        
        #line default
        #line hidden
        
        #line 32 "Views/Competition/Index.aspx"
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static object @__stringResource;
        
        #line default
        #line hidden
        
        #line 32 "Views/Competition/Index.aspx"
        /// <summary>
        /// Static, so one wrapped list of file dependencies serves every request for this page
        /// type. The list is built from the master page path and this page's own path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static object @__fileDependencies;
        
        #line default
        #line hidden
        
        #line 32 "Views/Competition/Index.aspx"
        /// <summary>
        /// Backing store for the AutoHandlers property. Because the field is static, a value set
        /// through one instance is seen by all instances of this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static int @__autoHandlers;
        
        #line default
        #line hidden

        /// <summary>
        /// Runs for each new page instance. The virtual path is set every time, but the dependency
        /// list is built only for the first instance of the class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Competition/Index.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                // The same string that is assigned to MasterPageFile while the control tree is
                // built.
                dependencies[0] = "/Views/Shared/Popup.master";
                dependencies[1] = "~/Views/Competition/Index.aspx";
                // The wrapped form is what AddWrappedFileDependencies takes in
                // FrameworkInitialize.
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }

        /// <summary>
        /// Both accessors go to the static field, not to per-instance state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

        /// <summary>
        /// Reads through Context on every access, so it returns the application object of the
        /// request this instance is serving.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This property is used by the compiler in some scenarios.")]
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the context's profile is of another
        /// type, and a null profile passes through as null.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This property is used by the compiler in some scenarios.")]
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #region Control Tree Building

        /// <summary>
        /// Called once per instance from FrameworkInitialize, with the page itself as the
        /// container. The master page file is set first, then the culture is initialized, and then
        /// each content region is registered under the ID of a placeholder that must exist in the
        /// master.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
        private void @__BuildControlTree(IndexPage @__ctrl) {
            #line 1 "Views/Competition/Index.aspx"
 

#line default
#line hidden
            
            #line 1 "Views/Competition/Index.aspx"
 

#line default
#line hidden
            // Set before any content template is added. With a master page, the regions registered
            // below are placed into its placeholders instead of rendering where they appear here.
            this.MasterPageFile = "/Views/Shared/Popup.master";
            
            #line 1 "Views/Competition/Index.aspx"
// Runs while the tree is being built, so it comes ahead of every render method in this class.
this.InitializeCulture();
            
            #line default
            #line hidden
            // The head builder is passed without a this. qualifier, but it still binds to this
            // instance's method just like the other three.
            this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__BuildControl__bctrl_4)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The whitespace between content regions in the markup is kept as literal controls on
            // the page. These controls hold no content of their own.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__BuildControl_Content3)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content1)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content2)));
        }
        
        #line 1 "Views/Competition/Index.aspx"

/// <summary>
/// Render method for the Calvanex_Head region. Its only output is whitespace, and its real effect
/// is the title assignment below.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__Render__bctrl_4(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
#line default
#line hidden
 
    __output.Write("\n    ");
    
    #line 1 "Views/Competition/Index.aspx"
// The page title comes from the ValritiaTitle resource and is set while the head content is
// rendered.
this.Page.Title = global::Calvanex.I18N.PlatformShared.ValritiaTitle;
        
    #line default
    #line hidden
 
}

/// <summary>
/// Template builder for Calvanex_Head. It adds no child controls; it gives the container a render
/// delegate, so the container's output is whatever the render method writes.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl__bctrl_4(System.Web.UI.Control @__ctrl) {
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_4));
}
        
        #line default
        #line hidden
        #region Content1

/// <summary>
/// Renders the Calvanex_Css region: the platform's stylesheet extensions for the competition
/// layout, followed by a small inline style block.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__Render_Content3(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
#line default
#line hidden
 
    __output.Write("\n    ");
    
    #line 3 "Views/Competition/Index.aspx"
// Called as a statement, so nothing it returns goes through __output. The path string names the
// extension set to render.
PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/competition/layout/css");
        
    #line default
    #line hidden
    // Removes the background image from .wrapper inside body and sets the Roboto font on button
    // text. The !important flag lets the font rule win over ordinary rules for that class.
    __output.Write("<style>\n        body .wrapper {\n            background-image: none;\n        }\n\n        .calvanex-button-text {\n            font-family: Roboto, Sans-serif !important;\n        }\n    </style>\n");
}

#line default
#line hidden

[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl_Content3(System.Web.UI.Control @__ctrl) {
    // Builder registered for Calvanex_Css. It only attaches the render delegate.
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content3));
}
        
        #line default
        #line hidden
        #endregion
        #region Content1

/// <summary>
/// Renders the Calvanex_Js region: script extensions, then one jQuery ready handler. Server-side
/// branches decide which script text is emitted, so the browser receives only the blocks that match
/// the model. The error handling is sent only when Error has text, and the start-state checks only
/// for synchronous competitions.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__Render_Content1(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
#line default
#line hidden
 
    __output.Write("\n    ");
    
    #line 34 "Views/Competition/Index.aspx"
// The web components are registered before the page script and body markup that use
// calvanex-notify.
PlatformExtensions.RenderExtensions(this.Platform, "/valritia-webcomponents"); 
    
    #line default
    #line hidden
    
    #line 35 "Views/Competition/Index.aspx"
// Synchronous competitions also load the sync-test scripts. For any other competition type this
// extension set is not rendered.
if (this.Model.CompetitionType == Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition) {
        PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/competition/sync-test/js"); 
}
        
    #line default
    #line hidden
    // Everything written from here up to the closing script tag runs inside $(function () { ...
    // }). It therefore runs after the DOM is ready, when the .big-button link from the body region
    // already exists.
    __output.Write("<script type=\"text/javascript\">\n\t    $(function () {\n            ");
    
    #line 38 "Views/Competition/Index.aspx"
// The error branch is emitted only when Error holds non-whitespace text; null, empty and blank
// values skip it. Trace with an error present: a load without the #badAttempt hash shows the error
// and then sets the hash. If the page loads again with that hash still in the URL and an error
// still present, the browser is sent to the CompetitionTest index instead of showing the error a
// second time.
if (!string.IsNullOrWhiteSpace(this.Model.Error)) {
        
    
    #line default
    #line hidden
    __output.Write("\n\t            if (window.location.hash === \"#badAttempt\") {\n                    window.location = \'");
    
    #line 40 "Views/Competition/Index.aspx"
          // The route URL is written inside a single-quoted JavaScript string with no further
          // encoding.
          __output.Write(this.Url.Action("Index", "CompetitionTest"));
        
    #line default
    #line hidden
    __output.Write("\';\n\t            } else {\n\t                $.Calvanex.showNewError(\'");
    
    #line 42 "Views/Competition/Index.aspx"
                    // The error text sits inside a single-quoted JavaScript literal and is
                    // HTML-encoded first. A quote therefore arrives as an entity: "It's" is
                    // written as "It&#39;s", which cannot end the literal.
                    __output.Write(System.Web.HttpUtility.HtmlEncode(this.Model.Error));
        
    #line default
    #line hidden
    // Marks the URL so that the next load that carries an error takes the redirect branch above.
    __output.Write("\');\n\t                window.location.hash = \"badAttempt\";\n\t            }      \n\t        ");
    
    #line 44 "Views/Competition/Index.aspx"
}
        
    #line default
    #line hidden
    // The start link is turned into a styled button, and then polling begins. The constants go to
    // $.Calvanex.pollingEvent as interval, cancel token and maximum duration. That gives 500 ms
    // between checks for up to 60000 ms, or 60000 / 500 = 120 checks if one runs per interval.
    // When the server reports isContinue, the button text switches to the continue label, and
    // throwCancel is called with the same token that was handed to pollingEvent.
    __output.Write("\n\n\t        var button = $(\'.big-button\');\n\t        button.olimpbutton();\n\n            const MAX_POLLING_DURATION = 60000;\n            const CHECK_IS_COMPETITION_CONTINUE_POLLING_INTERVAL = 500;\n            const CHECK_IS_COMPETITION_CONTINUE_CANCEL_TOKEN = \"cancelCheckIsCompetitionContinue\";\n\n            $.Calvanex.pollingEvent(function () {\n                $.get(\'");
    
    #line 54 "Views/Competition/Index.aspx"
                  // URL of CheckIsCompetitionContinue on the Competition controller. The response
                  // is read as an object with an isContinue flag.
                  __output.Write(this.Url.Action("CheckIsCompetitionContinue", "Competition"));
        
    #line default
    #line hidden
    __output.Write("\', function (response) {\n                    if (response.isContinue) {\n                        button.text(\'");
    
    #line 56 "Views/Competition/Index.aspx"
                               // The localized label is placed into a single-quoted JavaScript
                               // literal as it is.
                               __output.Write(global::Calvanex.I18N.Calvanex.CompetitionSettings.CompetitionContinueLink);
        
    #line default
    #line hidden
    __output.Write("\');\n                        $.Calvanex.cancelTokenPollingEvent.throwCancel(CHECK_IS_COMPETITION_CONTINUE_CANCEL_TOKEN);\n                    }\n                })},\n                CHECK_IS_COMPETITION_CONTINUE_POLLING_INTERVAL,\n                CHECK_IS_COMPETITION_CONTINUE_CANCEL_TOKEN,\n                MAX_POLLING_DURATION\n            );\n\n\t        ");
    
    #line 67 "Views/Competition/Index.aspx"
// Sync-only script that ties whether the start button can be clicked to the server's started
// state.
if (this.Model.CompetitionType == Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition) {
            
    
    #line default
    #line hidden
    
    #line 68 "Views/Competition/Index.aspx"
// If the competition had not started when the page was rendered, the button starts out disabled
// through both a CSS class and pointer-events: none. This way it cannot be clicked before the
// first check returns.
if (!this.Model.CompetitionHasBeenStarted) {
    
    
    #line default
    #line hidden
    __output.Write("\n\t                button.addClass(\'calvanex-button-disabled\');\n\t                button.css({ \'pointer-events\': \"none\" });\n                ");
    
    #line 70 "Views/Competition/Index.aspx"
   }
    
    #line default
    #line hidden
    // The handle from setInterval is not kept, so this check repeats every 500 ms for as long as
    // the page stays open. A later response with hasBeenStarted false disables the button again.
    __output.Write("\n\t            \n\t            setInterval(function() {\n\t                $.get(\'");
    
    #line 73 "Views/Competition/Index.aspx"
                  // URL of CheckCompetitionHasBeenStarted on the SyncAnswerCompetition controller.
                  // The response is read for a hasBeenStarted flag.
                  __output.Write(this.Url.Action("CheckCompetitionHasBeenStarted", "SyncAnswerCompetition"));
        
    #line default
    #line hidden
    __output.Write("\', function (response) {\n\t                    if (response.hasBeenStarted) {\n\t                        button.removeClass(\'calvanex-button-disabled\');\n\t                        button.css({ \'pointer-events\': \"initial\" });\n\t                    } else {\n\t                        button.addClass(\'calvanex-button-disabled\');\n\t                        button.css({ \'pointer-events\': \"none\" });\n\t                    }\n\t                });\n\t            }, 500);\n            ");
    
    #line 81 "Views/Competition/Index.aspx"
}
        
    #line default
    #line hidden
    // Closes the ready handler and the script element that the text above opened.
    __output.Write("\n\t    });\n\t</script>\n");
}

#line default
#line hidden

[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl_Content1(System.Web.UI.Control @__ctrl) {
    // Builder registered for Calvanex_Js. It only attaches the render delegate.
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content1));
}
        
        #line default
        #line hidden
        #endregion
        #region Content2

/// <summary>
/// Renders the Calvanex_Body region: the notify element, the logo and the start link for the
/// model's competition type.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__Render_Content2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
#line default
#line hidden
 
    // Fixed markup that gives the notify element its id, z-index and placement as attributes. The
    // img tag is left open so the logo URL can be written into its src.
    __output.Write("\n        <calvanex-notify id=\"notify-calvanex-admin\" zIndex=\"9999\" top=\"20px\" width=\"100%\" margin=\"0 100px\"></calvanex-notify>\n\n        <div id=\"start-testing-center\">\n            <div class=\"start-testing-center-menu\">\n                <img style=\"padding-top: 6%; padding-bottom: 7%;\" src=\"");
    
    #line 90 "Views/Competition/Index.aspx"
                                                                    // Url.Content turns the app-relative ~ path into a
                                                                    // path that includes the application root.
                                                                    __output.Write(this.Url.Content("~/Content/Images/logo_black.png"));
    
    #line default
    #line hidden
    __output.Write("\" />\n                <div>\n                    ");
    
    #line 92 "Views/Competition/Index.aspx"
// The start link goes to a different controller for each competition type: SyncCompetition goes to
// SyncAnswerCompetitionTest, and Default goes to CompetitionTest. Any other type writes no link
// and leaves the div empty, so the script's $('.big-button') selection matches nothing. The
// big-button class is what ties this link to the script region.
if (this.Model.CompetitionType == Calvanex.Domain.LearningCenter.Entities.CompetitionType.SyncCompetition) {
                // The last argument becomes HTML attributes. It is written as @class because class
                // is a C# keyword.
                __output.Write(this.Html.ActionLink(global::Calvanex.I18N.Calvanex.CompetitionSettings.CompetitionStartLink, "Index", new { controller = "SyncAnswerCompetitionTest" }, new { @class = "big-button" }));
                __output.Write("\n\t                ");
} else if (this.Model.CompetitionType == Calvanex.Domain.LearningCenter.Entities.CompetitionType.Default) {
                __output.Write(this.Html.ActionLink(global::Calvanex.I18N.Calvanex.CompetitionSettings.CompetitionStartLink, "Index", new { controller = "CompetitionTest" }, new { @class = "big-button" }));
                __output.Write("\n                    ");
}
        
    #line default
    #line hidden
    // Closes the menu div and the outer start-testing-center div opened in the fixed markup above.
    __output.Write("</div>\n            </div>\n            \n        </div>\n");
}

#line default
#line hidden

[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl_Content2(System.Web.UI.Control @__ctrl) {
    // Builder registered for Calvanex_Body. It only attaches the render delegate.
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content2));
}
        
        #line default
        #line hidden
        #endregion

        /// <summary>
        /// The order of steps here is required. The base class runs first, then the tree is built,
        /// which sets the master page and registers the content regions. The shared file
        /// dependencies are attached after that. ValidateInput comes last and turns on request
        /// validation for form, query string and cookie values read later in the request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Offset 0 into the shared string resource.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Uses the list the constructor stored in the static field.
            this.AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// A fixed value for this page class; each of the three classes returns its own constant.
        /// Nothing else in this code uses it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1154695783;
        }
        #endregion
    }
}
namespace Calvanex.Competition.Views.CompetitionAppearance {
    
    #line 1 "Views/CompetitionAppearance/Index.aspx"
    
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
   
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    using Calvanex.Competition.ViewModels;
    
    #line 1 "Views/CompetitionAppearance/Index.aspx"
    using Calvanex.Core.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "Views/CompetitionAppearance/Index.aspx"
    using Calvanex.I18N;
    
    #line default
    #line hidden
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    /// Appearance settings page under the CompetitionAdmin master. It renders one form whose CSS
    /// textarea is bound with Knockout and saved by an AJAX post.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<CompetitionAppearanceViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #line 38 "Views/CompetitionAppearance/Index.aspx"
        /// <summary>
        /// Has the same once-per-class role as the flag in the start page. This class has its own
        /// static copy, so each page type builds its dependency list on its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static bool @__initialized;
        
        #line default
        #line hidden
        
        #line 38 "Views/CompetitionAppearance/Index.aspx"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static object @__stringResource;
        
        #line default
        #line hidden
        
        #line 38 "Views/CompetitionAppearance/Index.aspx"
        /// <summary>
        /// Holds this page's path and the CompetitionAdmin master path, wrapped once and shared by
        /// all requests for this page type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static object @__fileDependencies;
        
        #line default
        #line hidden
        
        #line 38 "Views/CompetitionAppearance/Index.aspx"
        /// <summary>
        /// Static backing store for AutoHandlers in this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static int @__autoHandlers;
        
        #line default
        #line hidden

        /// <summary>
        /// The virtual path is set for every instance, and the dependency list is built only once
        /// for the class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/CompetitionAppearance/Index.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                // The same string that is assigned to MasterPageFile while the tree is built.
                dependencies[0] = "/Views/Shared/CompetitionAdmin.master";
                dependencies[1] = "~/Views/CompetitionAppearance/Index.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This property is used by the compiler in some scenarios.")]
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This property is used by the compiler in some scenarios.")]
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #region Control Tree Building

        /// <summary>
        /// Only one content region is registered here, so the page contributes nothing outside
        /// Calvanex_Competition_Content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
        private void @__BuildControlTree(IndexPage @__ctrl) {
            #line 1 "Views/CompetitionAppearance/Index.aspx"
 

#line default
#line hidden
            
            #line 1 "Views/CompetitionAppearance/Index.aspx"
 

#line default
#line hidden
            this.MasterPageFile = "/Views/Shared/CompetitionAdmin.master";
            
            #line 1 "Views/CompetitionAppearance/Index.aspx"
this.InitializeCulture();
            
            #line default
            #line hidden
            // No literal whitespace controls are added, because there is only one region.
            this.AddContentTemplate("Calvanex_Competition_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content2)));
        }
        
        #region Competition_Content

/// <summary>
/// Renders the admin form. The Knockout script at the end reads its starting value from
/// Model.ChartCss and writes its save URL. It is emitted inside the using block, before the form's
/// closing tag.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__Render_Content2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
#line default
#line hidden
 
    __output.Write("   \n    ");
    
    #line 47 "Views/CompetitionAppearance/Index.aspx"
           // Switches client validation on before BeginForm, so it is in effect while the form and
           // the ChartCss field below render.
           this.Html.EnableClientValidation();
        
    #line default
    #line hidden
    __output.Write("<h1>");
    
    #line 48 "Views/CompetitionAppearance/Index.aspx"
             __output.Write(global::Calvanex.I18N.Calvanex.CompetitionSettings.AppearanceHeader);
        
    #line default
    #line hidden
    __output.Write("</h1>\n    ");
    
    #line 49 "Views/CompetitionAppearance/Index.aspx"
      // The form targets Save on CompetitionAppearance by POST, with browser autocomplete off.
      // Disposing the using block writes the closing form tag, so the script below ends up inside
      // the form element.
      using (Html.BeginForm("Save", "CompetitionAppearance", FormMethod.Post, new {autocomplete = "off"}))
      {
        
    
    #line default
    #line hidden
    __output.Write("<div id=\"appearanceFormTable\">\n            <div class=\"block block-before-float-button\">\n\t            <table class=\"form-table\">\t\n\t\t            <tr class=\"first last\">\n\t\t\t            <th><h1>");
    
    #line 53 "Views/CompetitionAppearance/Index.aspx"
                    __output.Write(global::Calvanex.I18N.Calvanex.CompetitionSettings.StylesDiagramText);
    
    #line default
    #line hidden
    __output.Write("</h1></th>\n\t\t\t            <td>\n                            <div class=\"calvanex-validation-error\">");
    
    #line 55 "Views/CompetitionAppearance/Index.aspx"
                                             // Writes the validation message for ChartCss inside
                                             // the error container.
                                             __output.Write(this.Html.ValidationMessageFor(m => m.ChartCss));
        
    
    #line default
    #line hidden
    __output.Write("</div>\n                            ");
    
    #line 56 "Views/CompetitionAppearance/Index.aspx"
       // The anonymous-object name data_bind is written as the attribute data-bind, because MVC
       // turns underscores into hyphens. The attribute binds the textarea value to the chartCss
       // observable.
       __output.Write(this.Html.TextAreaFor(m => m.ChartCss, new {data_bind = "value: chartCss", style = "height: 100px;"}));
        
    
    #line default
    #line hidden
    // The save button has type button, so clicking it never submits the form. Saving happens only
    // through the Knockout click binding to saveData.
    __output.Write("\t\n\t\t\t            </td>\n\t\t            </tr>\t\n\t            </table>\n            </div>\n\n            <div class=\"button-float-container\">\n                <button id=\"save\" type=\"button\" data-bind=\"click : saveData\">");
    
    #line 63 "Views/CompetitionAppearance/Index.aspx"
                                                                         __output.Write(global::Calvanex.I18N.Calvanex.CompetitionSettings.SaveText);
    
    #line default
    #line hidden
    __output.Write("</button>\n            </div>\n        </div>\n\n        <script type=\"text/javascript\">\n            $(function () {\n                $(\"button\").olimpbutton();\n\n                var viewModel = {\n                    chartCss: ko.observable(\"");
    
    #line 71 "Views/CompetitionAppearance/Index.aspx"
                                        // JavaScriptStringEncode escapes quotes, backslashes and
                                        // control characters so the stored CSS fits inside the
                                        // double-quoted literal. For example, font: "X" is written
                                        // as font: \"X\". When bindings are applied, this
                                        // observable's value is written into the textarea.
                                        __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(Model.ChartCss));
    
    #line default
    #line hidden
    __output.Write("\"),\n\n                    saveData: function () {\n                        $.post(\"");
    
    #line 74 "Views/CompetitionAppearance/Index.aspx"
                           // No controller is named, so the URL is built for Save on the
                           // controller of the current request. Only chartCss is posted, and its
                           // value is read from the observable at click time.
                           __output.Write(this.Url.Action("Save"));
    
    #line default
    #line hidden
    __output.Write("\", {chartCss: this.chartCss()}, function (data) {\n                                $.Calvanex.showSuccess(\"");
    
    #line 75 "Views/CompetitionAppearance/Index.aspx"
                                    // The localized saved message is shown only from the success
                                    // callback of $.post.
                                    __output.Write(global::Calvanex.I18N.Calvanex.CompetitionSettings.DataSavedText);
    
    #line default
    #line hidden
    // applyBindings is limited to the #appearanceFormTable element, so these bindings apply only
    // inside that div.
    __output.Write("\");\n                       });\n                    }\n                };\n\n                ko.applyBindings(viewModel, $(\'#appearanceFormTable\')[0]);\n            });\n        </script>\n\t");
    
    #line 82 "Views/CompetitionAppearance/Index.aspx"
		}
        
    #line default
    #line hidden
    
    #line 82 "Views/CompetitionAppearance/Index.aspx"
  
}

#line default
#line hidden

[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl_Content2(System.Web.UI.Control @__ctrl) {
    // Builder for the single content region. It only attaches the render delegate.
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content2));
}
        
        #line default
        #line hidden
        #endregion

        /// <summary>
        /// Uses the same order as the start page: tree first, then the shared dependencies, then
        /// input validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Constant for this page class, different from the values in the other two classes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 630185264;
        }
        #endregion
    }
}
namespace Calvanex.Competition.Views.CompetitionChart {
    
    #line 1 "Views/CompetitionChart/Index.aspx"
    
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
   
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    using Calvanex.Competition.ViewModels;
    
    #line 1 "Views/CompetitionChart/Index.aspx"
    using Calvanex.Core.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "Views/CompetitionChart/Index.aspx"
    using Calvanex.I18N;
    
    #line default
    #line hidden
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    /// Chart page under the CompetitionBase master. It injects custom chart CSS from the model,
    /// starts the chart script with three action URLs and display options, and lays out the timer
    /// and chart containers.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<CompetitionChartViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #line 36 "Views/CompetitionChart/Index.aspx"
        /// <summary>
        /// Once-only flag for this class, independent of the flags in the other two page classes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static bool @__initialized;
        
        #line default
        #line hidden
        
        #line 36 "Views/CompetitionChart/Index.aspx"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static object @__stringResource;
        
        #line default
        #line hidden
        
        #line 36 "Views/CompetitionChart/Index.aspx"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static object @__fileDependencies;
        
        #line default
        #line hidden
        
        #line 36 "Views/CompetitionChart/Index.aspx"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Performance", "CA1811:AvoidUncalledPrivateCode"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static int @__autoHandlers;
        
        #line default
        #line hidden

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/CompetitionChart/Index.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                // The same string that is assigned to MasterPageFile below.
                dependencies[0] = "/Views/Shared/CompetitionBase.master";
                dependencies[1] = "~/Views/CompetitionChart/Index.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This property is used by the compiler in some scenarios.")]
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This property is used by the compiler in some scenarios.")]
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #region Control Tree Building

        /// <summary>
        /// Besides setting the master page and the culture, this tree also sets the page title and
        /// registers four regions of the CompetitionBase master.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
        private void @__BuildControlTree(IndexPage @__ctrl) {
            #line 1 "Views/CompetitionChart/Index.aspx"
 

#line default
#line hidden
            // A fixed title string, assigned before the master page file is set.
            this.Title = "KVANTEX";
            
            #line 1 "Views/CompetitionChart/Index.aspx"
 

#line default
#line hidden
            this.MasterPageFile = "/Views/Shared/CompetitionBase.master";
            
            #line 1 "Views/CompetitionChart/Index.aspx"
this.InitializeCulture();
            
            #line default
            #line hidden
            // Regions are registered in markup order: CSS, script, top bar, then chart content.
            // The literal controls between them are only the newlines that separated them.
            this.AddContentTemplate("Calvanex_CompetitionBase_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content4)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content3)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Top", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content5)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_CompetitionBase_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content2)));
        }
        
        #region CompetitionBase_Content

/// <summary>
/// Renders the CSS region. The model's ChartCss is placed raw inside a style element, and the only
/// change made to it is the escaping of "&lt;/".
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__Render_Content4(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
#line default
#line hidden
 
    __output.Write("\n    ");
    
    #line 9 "Views/CompetitionChart/Index.aspx"
PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/competition/chart/css");
        
    #line default
    #line hidden
    // Extra stylesheet for Internet Explorer 6 and older only, loaded through a conditional
    // comment that other browsers treat as a plain comment.
    __output.Write("<!--[if lte IE 6]><link href=\"/Content/calvanex.competition.ie.css\" rel=\"stylesheet\" /><![endif]-->");
    __output.Write("\n    <style type=\"text/css\">\n        ");
    
    #line 12 "Views/CompetitionChart/Index.aspx"
   // Each "</" becomes "<\/" so the text cannot close the style element early:
   // a{color:red}</style><p> is written as a{color:red}<\/style><p>. A null ChartCss writes
   // nothing and leaves an empty style block.
   __output.Write(this.Model.ChartCss == null ? null : this.Model.ChartCss.Replace("</", "<\\/"));
    
    #line default
    #line hidden
    __output.Write("\n    </style>\n");
}

#line default
#line hidden

[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl_Content4(System.Web.UI.Control @__ctrl) {
    // Builder for Calvanex_CompetitionBase_Css.
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content4));
}
        
        #line default
        #line hidden
        #endregion
        #region CompetitionBase_Content

/// <summary>
/// Renders the script region: the competition script extensions, then one ready handler that calls
/// $.Calvanex.Chart.Init with its arguments by position.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__Render_Content3(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
#line default
#line hidden
 
    __output.Write("\n\t");
    
    #line 23 "Views/CompetitionChart/Index.aspx"
PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/competition/js");
        
    #line default
    #line hidden
    __output.Write("<script type=\"text/javascript\">\n        $(document).ready(function () {\n            $.Calvanex.Chart.Init(\n                \"");
    
    #line 26 "Views/CompetitionChart/Index.aspx"
            // The first three arguments are action URLs on the current controller, in this order:
            // competition data, competition places and stopping the competition.
            __output.Write(this.Url.Action("GetCompetitionData"));
        
    #line default
    #line hidden
    __output.Write("\", \n                \"");
    
    #line 27 "Views/CompetitionChart/Index.aspx"
            __output.Write(this.Url.Action("GetCompetitionPlaces"));
        
    #line default
    #line hidden
    __output.Write("\", \n                \"");
    
    #line 28 "Views/CompetitionChart/Index.aspx"
            __output.Write(this.Url.Action("StopCompetition"));
        
    #line default
    #line hidden
    // The .chart-timer-time element passed here is the empty value div that the top region
    // renders.
    __output.Write("\", \n                \'chart\', \n                $(\".chart-timer-time\"), \n                $(\".chart-timer-table\"), \n                \'chart-border\', \n                200, \n                230, \n                ");
    
    #line 34 "Views/CompetitionChart/Index.aspx"
           // bool.ToString gives True or False, and ToLower turns that into the JavaScript literal
           // true or false. For example, ShowAxisOnTop set to true writes true.
           __output.Write(this.Model.ShowAxisOnTop.ToString().ToLower());
    
    #line default
    #line hidden
    __output.Write(",\n                ");
    
    #line 35 "Views/CompetitionChart/Index.aspx"
           // Applies the same conversion to VerticalNames, which is the last argument of Init.
           __output.Write(this.Model.VerticalNames.ToString().ToLower());
    
    #line default
    #line hidden
    __output.Write(");\n        });\n    </script>\n");
}

#line default
#line hidden

[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl_Content3(System.Web.UI.Control @__ctrl) {
    // Builder for Calvanex_CompetitionBase_Js.
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content3));
}
        
        #line default
        #line hidden
        #endregion
        #region CompetitionBase_Content

/// <summary>
/// Renders the top bar: the activity diagram heading, and a time-to-finish block whose value div
/// starts empty and is filled in by the chart script.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__Render_Content5(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
#line default
#line hidden
 
    __output.Write("\n    <div id=\"chart-top-wrapper\">\n        <div style=\"text-align: left; height: 80px;\" >\n            <div class=\"chart-text\"><span>");
    
    #line 51 "Views/CompetitionChart/Index.aspx"
                                      __output.Write(Calvanex.I18N.Calvanex.Competition.ActivityDiagram);
    
    #line default
    #line hidden
    __output.Write("</span></div>\n        </div>\n        <div style=\"position: absolute; right: 62px; top: 37px;\">\n            <div class=\"competition-info-block small-block\">\n                <div class=\"name\">");
    
    #line 54 "Views/CompetitionChart/Index.aspx"
                            __output.Write(Calvanex.I18N.Calvanex.Competition.TimeToFinish);
    
    #line default
    #line hidden
    __output.Write("</div>\n                <div>\n                    <div class=\"chart-timer-time value\"></div>\n                </div>\n            </div>\n        </div>\n    </div>\n");
}

#line default
#line hidden

[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl_Content5(System.Web.UI.Control @__ctrl) {
    // Builder for Calvanex_CompetitionBase_Top.
    @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content5));
}
        
        #line default
        #line hidden
        #endregion
        #region CompetitionBase_Content

[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated page method.")]
[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated page method.")]
private void @__BuildControl_Content2(System.Web.UI.Control @__ctrl) {
    System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
    // This region has no server code, so it is added as fixed literal markup instead of a render
    // delegate. The two div ids are the ones passed to $.Calvanex.Chart.Init.
    @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<center>\n\t\t<div id=\"chart-border\" style=\"margin-top: 55px;\">\n\t\t\t<div id=\"chart\"></div>\n\t\t</div>\n\t</center>\n"));
}
        
        #line default
        #line hidden
        #endregion

        /// <summary>
        /// Uses the same order as the other two pages: tree first, then the shared dependencies,
        /// then input validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Constant for this page class, different from the values in the other two classes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1454889182;
        }
        #endregion
    }
}
