/*
 * Renders a 403 error page as the content of the Calvanex_Body placeholder in the
 * PopupWithoutToken master page. The constructor sets the page's virtual path and, the first time
 * any instance is built, stores the master and page paths in static fields that every instance
 * shares. FrameworkInitialize then builds the control tree, adds those stored file dependencies
 * and marks request input for validation. Building the tree assigns the master page and registers
 * a template whose builder attaches one render method to the placeholder's container. That method
 * writes a viewport-dependent style block, an image, a title, the fixed code 403, a message and
 * two links.
 */
namespace Calvanex.Views.Shared
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using Calvanex.Web.Controllers;
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    /// Page class whose model type is HandleErrorInfo and which implements IRequiresSessionState,
    /// so the framework gives it read-write session state for the request. Its visible output comes
    /// from the template built in __BuildControlTree, not from controls declared as fields.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Error403Page : Calvanex.Core.Mvc.CalvanexViewPage<System.Web.Mvc.HandleErrorInfo>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by all instances in the application domain. It is false until
        /// the first constructor call has filled __fileDependencies and true from then on, which
        /// lets that work run once per loaded type rather than once per request.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Handed with offset 0 to SetStringResourcePointer in FrameworkInitialize for each
        /// instance; because it is static, every instance passes the same object.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the two paths listed in the constructor. It is built once and then added
        /// to each instance in FrameworkInitialize, so every instance's dependency set names both
        /// the master page and this page's own file.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Backing store for the AutoHandlers override; because it is static, a value set through
        /// one instance is what every later instance reads.
        /// </summary>
        [System.Obsolete()]
        private static int @__autoHandlers;
        
        /// <summary>
        /// Runs for each request that creates this page. The per-instance path is set every time,
        /// while the dependency list is built only on the first call because of the static flag.
        /// </summary>
        public Error403Page()  {
            // App-relative path of the page's own file. It is instance state, so it has to be
            // assigned on every constructor call and not only inside the one-time block below.
            this.AppRelativeVirtualPath = "~/Views/Shared/Error403.aspx";

            // Only the first construction enters this block; later constructions find the flag
            // true and reuse the stored dependency object.
            if ((Error403Page.@__initialized == false)) {
                // Exactly two entries. Index 0 is the same master page path that
                // __BuildControlTree assigns, and index 1 is this page, so a change to either file
                // counts as a change this page depends on.
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "/Views/Shared/PopupWithoutToken.master";
                fileDependencies[1] = "~/Views/Shared/Error403.aspx";
                // Converts the plain path array into the form AddWrappedFileDependencies accepts,
                // and stores it statically so later instances skip the conversion.
                Error403Page.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                // Set after the assignment above, so once this line has run, every later
                // FrameworkInitialize call finds __fileDependencies already filled.
                Error403Page.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Overrides the obsolete AutoHandlers member with both get and set routed to the static
        /// field, so the value belongs to the type, not to a single request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                // Reads the type-wide value, not one tied to the current request.
                return Error403Page.@__autoHandlers;
            }
            set {
                // Overwrites the type-wide value, which every later instance will then read.
                Error403Page.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Typed accessor for the application object of the current request. It reads Context on
        /// every call, so it only has a meaningful value while a request is being processed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile. If the configured profile is some other
        /// type, the cast throws InvalidCastException; if Context.Profile is null, the property
        /// returns null.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Builds the page's control tree and is called from FrameworkInitialize with the page
        /// itself as __ctrl. The master page file is assigned here because the framework only
        /// accepts MasterPageFile changes up to PreInit, and FrameworkInitialize runs before that.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(Error403Page @__ctrl) {
            ((System.Web.UI.Page)(@__ctrl)).MasterPageFile = "/Views/Shared/PopupWithoutToken.master";
            // Gives any InitializeCulture override the chance to set Culture and UICulture before
            // the render method later reads its strings from Calvanex.I18N.Calvanex.Error.
            this.InitializeCulture();
            // The name "Calvanex_Body" must match the ID of a ContentPlaceHolder in
            // PopupWithoutToken.master. If the name has no matching placeholder, applying the
            // master fails with an error.
            this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__BuildControl__bctrl_28)));
            // The page is cast to IParserAccessor so that a child can be added the same way the
            // parser adds markup found outside any content region.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Adds one newline literal as a direct child of the page, alongside the content
            // template registered above.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Render method attached to the Calvanex_Body container by __BuildControl__bctrl_28. The
        /// container calls it with its writer at render time, and it writes the page's whole
        /// visible content in one pass: newline, extension output, style block, then the error
        /// table.
        /// </summary>
        private void @__Render__bctrl_28(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Leading newline and indentation so that the extension output starts on its own line
            // in the HTML source.
            @__w.Write("\n     ");
            // Output of the "/calvanex/layout/simple-header" extension point comes before the style
            // block. The style then hides element #calvanex-header-simple on every screen except the
            // four phone ranges.
            Platform.RenderExtensions("/calvanex/layout/simple-header");
            // Each media query needs all of its conditions to match, so a viewport can fall into
            // none, one or two of them. A 375×812 viewport fails the first two queries and matches
            // only the third, and 800×400 matches only the fourth. A 300×300 viewport matches both
            // the first and the second; where both set the same property, the later block wins, so
            // .error-img ends up at 43%. A 1280×800 viewport matches none, which leaves the header
            // hidden. The two portrait blocks set the cells to display: block, so they stack.
            @__w.Write("<style>\n" +
                    "        #calvanex-header-simple {\n" +
                    "                position: absolute;\n" +
                    "                top: 0;\n" +
                    "                width: 100%;\n" +
                    "                display: none;\n" +
                    "            }\n" +
                    "\n" +
                    "        @media (max-width: 321px) and (max-height: 641px){\n" +
                    "            html {\n" +
                    "                height: 100%;\n" +
                    "            }\n" +
                    "\n" +
                    "            body {\n" +
                    "                margin: 0;\n" +
                    "                padding: 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                min-width: 0;\n" +
                    "                max-width: 320px;\n" +
                    "                height: 100%;\n" +
                    "            }\n" +
                    "\n" +
                    "            .wrapper {\n" +
                    "                height: 100%;\n" +
                    "                display: flex;\n" +
                    "                flex-direction: column;\n" +
                    "                justify-content: center;\n" +
                    "                padding-top: 60px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #calvanex-header-simple {\n" +
                    "                position: absolute;\n" +
                    "                top: 0;\n" +
                    "                width: 100%;\n" +
                    "                display: block;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error {\n" +
                    "                margin-top: 0px;\n" +
                    "                margin-left: 0px;\n" +
                    "                font-family: Roboto;\n" +
                    "                max-width: 320px;\n" +
                    "                max-height: 640px;\n" +
                    "                min-height: 100px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error tr td {\n" +
                    "                display: block;\n" +
                    "                text-align: center;\n" +
                    "            }\n" +
                    "\n" +
                    "             #error tr td h2{\n" +
                    "                width: 262px;\n" +
                    "                max-height: 200px;\n" +
                    "                margin: 0;\n" +
                    "                overflow: auto;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 12px;\n" +
                    "                font-weight: 500;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "             #error tr td h3{\n" +
                    "                width: 262px;\n" +
                    "                margin: 42px 0 25px 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 11px;\n" +
                    "                font-weight: normal;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-options {\n" +
                    "                width: 262px;\n" +
                    "                margin: 0;\n" +
                    "                padding-left: 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 11px;\n" +
                    "                font-weight: normal;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-img img {\n" +
                    "                width: 101px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-img {\n" +
                    "                width: 100% !important;\n" +
                    "                padding-right: 0 !important;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-code-title {\n" +
                    "                margin-top: -10px !important;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-title {\n" +
                    "                width: 100%;\n" +
                    "                height: 39px;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 30px;\n" +
                    "                font-weight: bold;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: normal;\n" +
                    "                letter-spacing: 0.3px;\n" +
                    "                color: #2d89dc;\n" +
                    "                padding: 0;\n" +
                    "                margin-left: 0;\n" +
                    "                text-transform: uppercase;\n" +
                    "                margin: 20px 0 0 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-code {\n" +
                    "                width: 100%;\n" +
                    "                height: 92px;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 77px;\n" +
                    "                font-weight: bold;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: normal;\n" +
                    "                letter-spacing: 0.77px;\n" +
                    "                color: #2d89dc;\n" +
                    "                margin-left: 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error a {\n" +
                    "                color: #2d89dc;\n" +
                    "                font-size: 12px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-content {\n" +
                    "                padding-bottom: 0;\n" +
                    "                padding-top: 20px;\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        @media (max-width: 641px) and (max-height: 321px){\n" +
                    "            html {\n" +
                    "                height: 100%;\n" +
                    "            }\n" +
                    "\n" +
                    "            body {\n" +
                    "                margin: 0;\n" +
                    "                padding: 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                min-width: 0;\n" +
                    "                max-width: 640px;\n" +
                    "                height: 100%;\n" +
                    "            }\n" +
                    "\n" +
                    "            .wrapper {\n" +
                    "                height: 100%;\n" +
                    "                display: flex;\n" +
                    "                flex-direction: column;\n" +
                    "                justify-content: center;\n" +
                    "                padding-top: 60px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #calvanex-header-simple {\n" +
                    "                position: absolute;\n" +
                    "                top: 0;\n" +
                    "                width: 100%;\n" +
                    "                display: block;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error {\n" +
                    "                margin-top: 0px;\n" +
                    "                margin-left: 0px;\n" +
                    "                font-family: Roboto;\n" +
                    "                max-width: 640px;\n" +
                    "                max-height: 320px;\n" +
                    "                min-height: 100px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error tr td {\n" +
                    "                text-align: center;\n" +
                    "            }\n" +
                    "\n" +
                    "             #error tr td h2{\n" +
                    "                width: 262px;\n" +
                    "                max-height: 200px;\n" +
                    "                margin: 0;\n" +
                    "                overflow: auto;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 12px;\n" +
                    "                font-weight: 500;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "             #error tr td h3{\n" +
                    "                width: 262px;\n" +
                    "                margin: 42px 0 23px 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 11px;\n" +
                    "                font-weight: normal;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-options {\n" +
                    "                width: 262px;\n" +
                    "                margin: 0;\n" +
                    "                padding-left: 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 11px;\n" +
                    "                font-weight: normal;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-img img {\n" +
                    "                width: 101px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-img {\n" +
                    "                width: 43% !important;\n" +
                    "                padding-right: 0 !important;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-code-title {\n" +
                    "                margin-top: -10px !important;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-title {\n" +
                    "                width: 100%;\n" +
                    "                height: 39px;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 30px;\n" +
                    "                font-weight: bold;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: normal;\n" +
                    "                letter-spacing: 0.3px;\n" +
                    "                color: #2d89dc;\n" +
                    "                padding: 0;\n" +
                    "                margin-left: 0;\n" +
                    "                text-transform: uppercase;\n" +
                    "                margin: 20px 0 0 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-code {\n" +
                    "                width: 100%;\n" +
                    "                height: 92px;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 77px;\n" +
                    "                font-weight: bold;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: normal;\n" +
                    "                letter-spacing: 0.77px;\n" +
                    "                color: #2d89dc;\n" +
                    "                margin-left: 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error a {\n" +
                    "                color: #2d89dc;\n" +
                    "                font-size: 12px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-content {\n" +
                    "                padding-bottom: 0;\n" +
                    "                padding-top: 20px;\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        @media (max-width: 429px) and (max-height: 927px) and (min-width: 322px) and (min-height: 642px){\n" +
                    "            html {\n" +
                    "                height: 100%;\n" +
                    "            }\n" +
                    "\n" +
                    "            body {\n" +
                    "                margin: 0;\n" +
                    "                padding: 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                min-width: 0;\n" +
                    "                max-width: 428px;\n" +
                    "                height: 100%;\n" +
                    "            }\n" +
                    "\n" +
                    "            .wrapper {\n" +
                    "                height: 100%;\n" +
                    "                display: flex;\n" +
                    "                flex-direction: column;\n" +
                    "                justify-content: center;\n" +
                    "                padding-top: 60px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #calvanex-header-simple {\n" +
                    "                position: absolute;\n" +
                    "                top: 0;\n" +
                    "                width: 100%;\n" +
                    "                display: block;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error {\n" +
                    "                margin-top: 0px;\n" +
                    "                margin-left: 0px;\n" +
                    "                font-family: Roboto;\n" +
                    "                max-width: 428px;\n" +
                    "                max-height: 926px;\n" +
                    "                min-height: 100px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error tr td {\n" +
                    "                display: block;\n" +
                    "                text-align: center;\n" +
                    "            }\n" +
                    "\n" +
                    "             #error tr td h2{\n" +
                    "                width: 262px;\n" +
                    "                max-height: 200px;\n" +
                    "                margin: 20px 0 0 0;\n" +
                    "                overflow: auto;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 12px;\n" +
                    "                font-weight: 500;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "             #error tr td h3{\n" +
                    "                width: 262px;\n" +
                    "                margin: 50px 0 25px 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 11px;\n" +
                    "                font-weight: normal;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-options {\n" +
                    "                width: 262px;\n" +
                    "                margin: 0;\n" +
                    "                padding-left: 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 11px;\n" +
                    "                font-weight: normal;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-img img {\n" +
                    "                width: 186px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .warning-message-content img {\n" +
                    "                width: 250px;\n" +
                    "                padding: 20px 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-img {\n" +
                    "                width: 100% !important;\n" +
                    "                padding-right: 0 !important;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-title {\n" +
                    "                width: 100%;\n" +
                    "                height: 39px;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 49px;\n" +
                    "                font-weight: bold;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 0.37;\n" +
                    "                letter-spacing: normal;\n" +
                    "                color: #2d89dc;\n" +
                    "                padding: 0;\n" +
                    "                margin-left: 0;\n" +
                    "                margin: 50px 0 35px 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-code {\n" +
                    "                width: 100%;\n" +
                    "                height: 102px;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 106px;\n" +
                    "                font-weight: bold;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: normal;\n" +
                    "                letter-spacing: 0.77px;\n" +
                    "                line-height: 0.17;\n" +
                    "                color: #2d89dc;\n" +
                    "                margin-left: 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error a {\n" +
                    "                color: #2d89dc;\n" +
                    "                font-size: 12px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-content {\n" +
                    "                padding-bottom: 0;\n" +
                    "                padding-top: 20px;\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        @media (max-width: 927px) and (max-height: 428px) and (min-width: 642px) and (min-height: 322px){\n" +
                    "            html {\n" +
                    "                height: 100%;\n" +
                    "            }\n" +
                    "\n" +
                    "            body {\n" +
                    "                margin: 0;\n" +
                    "                padding: 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                min-width: 0;\n" +
                    "                max-width: 926px;\n" +
                    "                height: 100%;\n" +
                    "            }\n" +
                    "\n" +
                    "            .wrapper {\n" +
                    "                height: 100%;\n" +
                    "                display: flex;\n" +
                    "                flex-direction: column;\n" +
                    "                justify-content: center;\n" +
                    "                padding-top: 60px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #calvanex-header-simple {\n" +
                    "                position: absolute;\n" +
                    "                top: 0;\n" +
                    "                width: 100%;\n" +
                    "                display: block;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error {\n" +
                    "                margin-top: 0px;\n" +
                    "                margin-left: 0px;\n" +
                    "                font-family: Roboto;\n" +
                    "                max-width: 926px;\n" +
                    "                max-height: 427px;\n" +
                    "                min-height: 100px;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error tr td {\n" +
                    "                text-align: center;\n" +
                    "            }\n" +
                    "\n" +
                    "             #error tr td h2{\n" +
                    "                width: 262px;\n" +
                    "                max-height: 200px;\n" +
                    "                margin: 0;\n" +
                    "                overflow: auto;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 12px;\n" +
                    "                font-weight: 500;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "             #error tr td h3{\n" +
                    "                width: 262px;\n" +
                    "                margin: 50px 0 23px 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 11px;\n" +
                    "                font-weight: normal;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-options {\n" +
                    "                width: 262px;\n" +
                    "                margin: 0;\n" +
                    "                padding-left: 0;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 11px;\n" +
                    "                font-weight: normal;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 1.67;\n" +
                    "                letter-spacing: 0.12px;\n" +
                    "                text-align: center;\n" +
                    "                color: #37474f;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-img img {\n" +
                    "                width: 123px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-img {\n" +
                    "                width: 43% !important;\n" +
                    "                padding-right: 0 !important;\n" +
                    "                text-align: center;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-title {\n" +
                    "                width: 100%;\n" +
                    "                height: 39px;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 34px;\n" +
                    "                font-weight: bold;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 0.53;\n" +
                    "                letter-spacing: 0.3px;\n" +
                    "                color: #2d89dc;\n" +
                    "                padding: 0;\n" +
                    "                margin: 30px 0 15px 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error .error-code {\n" +
                    "                width: 100%;\n" +
                    "                height: 102px;\n" +
                    "                font-family: Roboto;\n" +
                    "                font-size: 76px;\n" +
                    "                font-weight: bold;\n" +
                    "                font-stretch: normal;\n" +
                    "                font-style: normal;\n" +
                    "                line-height: 0.24;\n" +
                    "                letter-spacing: 0.77px;\n" +
                    "                color: #2d89dc;\n" +
                    "                margin-left: 0;\n" +
                    "            }\n" +
                    "\n" +
                    "            #error a {\n" +
                    "                color: #2d89dc;\n" +
                    "                font-size: 12px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .error-content {\n" +
                    "                padding-bottom: 0;\n" +
                    "                padding-top: 20px;\n" +
                    "            }\n" +
                    "\n" +
                    "            .warning-message-content img {\n" +
                    "                width: 250px;\n" +
                    "                padding: 20px 0;\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "    </style>\n" +
                    "\n" +
                    "\t<center>\n" +
                    "\t\t<table id=\"error\">\n" +
                    "\t\t\t<tbody>\n" +
                    "\t\t\t\t<tr>\n" +
                    "\t\t\t\t\t<td class=\"error-img\">\n" +
                    "\t\t\t\t\t\t<img src=\"");
            // Url.Content expands the leading ~ to the application's root path, so the image
            // resolves the same way from any request URL. The result is HTML-encoded because it
            // lands inside a double-quoted src attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Url.Content("~/Content/Images/alternative-error.svg")));
            // Opens the alt attribute, whose value is the encoded title followed by the fixed text
            // 403; a title of Error, for example, gives alt text Error 403.
            @__w.Write("\" alt=\"");
            // Encoded because it sits between the attribute's quotes; a quote character in the
            // string would otherwise end the attribute early.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Error.ErrorTitle));
            // Closes the alt attribute after appending the code, closes the img tag, and opens the
            // first h1 with the span that the media queries style as .error-title.
            @__w.Write(" 403\" />\n\t\t\t\t\t\t<h1>\n\t\t\t\t\t\t\t<span class=\"error-title\">");
            // The same title string as in the alt text, here placed as element content; in the
            // first two media ranges the CSS text-transform shows it in upper case.
            @__w.Write(Calvanex.I18N.Calvanex.Error.ErrorTitle);
            // The second h1 holds 403 as fixed text, so the number shown is always the same; the
            // string then closes the image cell and opens the error-content cell.
            @__w.Write("</span>\n\t\t\t\t\t\t</h1>\n\t\t\t\t\t\t<h1 class=\"error-code-title\">\n\t\t\t\t\t\t\t<span clas" +
                    "s=\"error-code\">403</span>\n\t\t\t\t\t\t</h1>\n\t\t\t\t\t</td>\n\t\t\t\t\t<td class=" +
                    "\"error-content\">\n\t\t\t\t\t\t<h2>");
            // The message goes into the h2, which every media range caps at 200px high with
            // overflow: auto, so a long message scrolls inside the heading instead of pushing the
            // links down.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Error.Error403Message));
            @__w.Write("</h2>\n\t\t\t\t\t\t<h3>");
            // Text that introduces the list of options, placed in the h3 whose top margin the
            // media ranges set to 42px in the first two and 50px in the last two.
            @__w.Write(Calvanex.I18N.Calvanex.Error.YouCan);
            // Opens the .error-options list. Each item is a text string followed by a link, and
            // the media ranges style the list at 262px wide with centred text.
            @__w.Write("</h3>\n\t\t\t\t\t\t<ul class=\"error-options\">\n\t\t\t\t\t\t\t<li>");
            // Lead-in text for the first option, written just before the back link.
            @__w.Write(Calvanex.I18N.Calvanex.Error.Return);
            // history.go(-1) moves the browser one entry back in its session history; if there is
            // no earlier entry, the click has no effect.
            @__w.Write(" <a href=\"javascript:history.go(-1);\">");
            // Link text for the back link; the &gt;&gt; written next shows as >> after it.
            @__w.Write(Calvanex.I18N.Calvanex.Error.OnPreviousPage);
            @__w.Write(" &gt;&gt;</a></li>\n\t\t\t\t\t\t\t<li>");
            // Lead-in text for the second option.
            @__w.Write(Calvanex.I18N.Calvanex.Error.Goto);
            // The href is the literal /, the root of the host. Unlike the image path, it is not
            // passed through Url.Content, so it carries no application path.
            @__w.Write(" <a href=\"/\">");
            // Link text for the root link, followed by the same >> marker as the back link.
            @__w.Write(Calvanex.I18N.Calvanex.Error.OnMainPage);
            // Closes the list, the cell, the row, the table body, the table and the center
            // element, in reverse of the order they were opened.
            @__w.Write(" &gt;&gt;</a></li>\n\t\t\t\t\t\t</ul>\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t</tb" +
                    "ody>\n\t\t</table>\n\t</center>\n\n");
        }
        
        /// <summary>
        /// Builder method wrapped in the CompiledTemplateBuilder registered for Calvanex_Body. When
        /// the master instantiates the template into its placeholder, this method is called with
        /// the container and installs the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControl__bctrl_28(System.Web.UI.Control @__ctrl) {
            // With a render delegate set, the container calls __Render__bctrl_28 instead of
            // rendering child controls, so this content exists only as written text and no server
            // controls are created for it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__Render__bctrl_28));
        }
        
        /// <summary>
        /// Called by the framework when the page is set up, before the request lifecycle. The base
        /// call runs first; the control tree comes next, so the master page is set before PreInit;
        /// then dependencies are added and input validation is switched on last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Hands the shared string resource to this instance with offset 0.
            this.SetStringResourcePointer(Error403Page.@__stringResource, 0);
            // Passes this page as the control to build; __BuildControlTree sets the master page
            // and registers the content template on it.
            this.@__BuildControlTree(this);
            // Adds the dependency object the constructor built; the constructor always runs before
            // this method, so the field has been filled by then.
            this.AddWrappedFileDependencies(Error403Page.@__fileDependencies);
            // Turns on request validation: Form, QueryString and Cookies values are checked when
            // first read, and a value that looks like markup raises
            // HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number, so every instance of this page type reports the same hash; the
        /// framework uses it to identify the page type, for example when it checks view state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            return 689334054;
        }
    }
}
