/*
 * Renders the closing screen of a competition test inside Popup.master, typed with
 * CompetitionTestFinalPageViewModel. The CSS template renders the platform extensions registered
 * under a layout CSS path, followed by inline styles. The body template shows a logo, the model's
 * Message, and two POST forms leading to the ToChart and Logout actions of CompetitionTest. A
 * closing script applies olimpbutton to the buttons once the DOM is ready. The dependency list is
 * cached once per type, and FrameworkInitialize attaches it after building the tree.
 */
using Calvanex.Competition.ViewModels;
using Calvanex.I18N;
using Calvanex.UI.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Html;
namespace Calvanex.Competition.Views.CompetitionTest
{
    /// <summary>
    /// Model is read once, for its Message, when the body renders.
    /// </summary>
    public class FinalPagePage : Calvanex.Core.Mvc.CalvanexViewPage<CompetitionTestFinalPageViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
    
#line default
    #line hidden
        /// <summary>
        /// Shared by all FinalPagePage instances; guards the one-time construction of the
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped Popup.master and FinalPage.aspx paths, attached in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        /// <summary>
        /// The virtual path is set per instance; the dependency list is wrapped only on the first
        /// construction.
        /// </summary>
        public FinalPagePage() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Views/CompetitionTest/FinalPage.aspx";
            if (!@__initialized) {
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Popup.master";
                dependencies[1] = "~/Views/CompetitionTest/FinalPage.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns the HttpApplication of the current request context.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if the context profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void @__BuildControlTree(global::Calvanex.Competition.Views.CompetitionTest.FinalPagePage @__ctrl) {

        #line 1 "~/Views/CompetitionTest/FinalPage.aspx"
        // The title is set before the master is assigned and the culture initialised. The content
        // goes into Calvanex_Css and Calvanex_Body, and both must exist in Popup.master.
        base.Title = "ПРОФЭКЗАМЕН";
        
        
        #line default
        #line hidden

        
        #line 3 "~/Views/CompetitionTest/FinalPage.aspx"
        this.MasterPageFile = "/Views/Shared/Popup.master";

        #line default
        #line hidden
            this.InitializeCulture();

        #line 5 "~/Views/CompetitionTest/FinalPage.aspx"
            // The CSS template calls Platform.RenderExtensions, so its builder attaches a render
            // delegate rather than literals.
            @__ctrl.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content1)));
            
        #line default
        #line hidden

            System.Web.UI.IParserAccessor __parser = @__ctrl;

            
        #line 28 "~/Views/CompetitionTest/FinalPage.aspx"
            // This is the only literal added to the page; nothing is added after the body
            // template.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        
        #line default
        #line hidden
        
        #line 30 "~/Views/CompetitionTest/FinalPage.aspx"
            // Registers the body template, which runs server code for URLs, the model and the
            // forms.
            @__ctrl.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content2)));
            
        #line default
        #line hidden
        }

        /// <summary>
        /// After the extension call, the inline rule form { display: inline } lets the two button
        /// forms in the body sit side by side.
        /// </summary>
        private void @__Render_Content1(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            
        #line 5 "~/Views/CompetitionTest/FinalPage.aspx"
            @__output.Write("\n    ");
            
        #line default
        #line hidden
            
        #line 6 "~/Views/CompetitionTest/FinalPage.aspx"
            Platform.RenderExtensions("/calvanex/competition/layout/css");
            
        #line default
        #line hidden
            @__output.Write("<style>\n        form {\n            display: inline;\n        }\n\n    " +
                    "    .calvanex-button-text {\n            font-family: Roboto, Sans-serif !important;\n " +
                    "       }\n    </style>\n");
            
        #line default
        #line hidden
        }

        private void @__BuildControl_Content1(System.Web.UI.Control @__ctrl) {
			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content1));
        }

        /// <summary>
        /// Writes the logo, the message heading, the two forms and the button script.
        /// </summary>
        private void @__Render_Content2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n\n");
            @__output.Write("        <div class=\"start-testing-center-menu\">\n            <img style=" +
                    "\"padding-top: 6%; padding-bottom: 7%;\" src=\"");
            
        #line default
        #line hidden
            
        #line 34 "~/Views/CompetitionTest/FinalPage.aspx"
            // Url.Content resolves the ~/ path against the application root, so the image works
            // under a virtual directory.
            @__output.Write(Url.Content("~/Content/Images/logo_black.png"));
            
        #line default
        #line hidden
            @__output.Write("\" />\n            <h1 style=\"font-size: 16px; font-family: Roboto, Sans-serif" +
                    " !important;\">");
            
        #line default
        #line hidden
            
        #line 35 "~/Views/CompetitionTest/FinalPage.aspx"
            // Model must not be null here, or reading Message throws NullReferenceException.
            @__output.Write(Model.Message);
            
        #line default
        #line hidden
            @__output.Write("</h1>\n            <div>\n                ");
            
        #line default
        #line hidden
            
        #line 37 "~/Views/CompetitionTest/FinalPage.aspx"
            // BeginForm writes the opening form tag, and disposing it at the end of the using
            // block writes the closing tag, so the button written in between belongs to this form;
            // autocomplete="off" becomes an attribute of the form.
            using (Html.BeginForm("ToChart", "CompetitionTest", FormMethod.Post, new { autocomplete = "off" })) {
            
        #line default
        #line hidden
            @__output.Write("<button type=\"submit\" class=\"big-button\">");
            
        #line 37 "~/Views/CompetitionTest/FinalPage.aspx"
            @__output.Write( Calvanex.I18N.Calvanex.Competition.Diagram);
            
        #line default
        #line hidden
            @__output.Write("</button>\n                ");
            
        #line default
        #line hidden
            
        #line 38 "~/Views/CompetitionTest/FinalPage.aspx"
            }
            
        #line default
        #line hidden
            @__output.Write("\n                ");
            
        #line default
        #line hidden
            
        #line 39 "~/Views/CompetitionTest/FinalPage.aspx"
            // The second form posts to Logout with the same method and attributes.
            using (Html.BeginForm("Logout", "CompetitionTest", FormMethod.Post, new { autocomplete = "off" })) {
            
        #line default
        #line hidden
            @__output.Write("<button type=\"submit\" class=\"big-button\">");
            
        #line 39 "~/Views/CompetitionTest/FinalPage.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Competition.Exit);
            
        #line default
        #line hidden
            @__output.Write("</button>\n                ");
            
        #line default
        #line hidden
            
        #line 40 "~/Views/CompetitionTest/FinalPage.aspx"
            }
            
        #line default
        #line hidden
            // Once the DOM is ready, the script calls olimpbutton on the jQuery set of all button
            // elements, which includes both form buttons.
            @__output.Write("</div>\n        </div>\n\n\t<script type=\"text/javascript\">\n\t    $(function " +
                    "() { $(\'button\').olimpbutton(); });\n\t</script>\n");
            
        #line default
        #line hidden
        }

        /// <summary>
        /// Sets the body render delegate on the template's container control.
        /// </summary>
        private void @__BuildControl_Content2(System.Web.UI.Control @__ctrl) {
			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content2));
        }

        /// <summary>
        /// The order is base setup, control tree, dependencies, then request validation.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Reads and writes the static field, so the value is shared by all instances.
        /// </summary>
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
        /// Returns a fixed number for this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 215111502;
        }
    }
}
