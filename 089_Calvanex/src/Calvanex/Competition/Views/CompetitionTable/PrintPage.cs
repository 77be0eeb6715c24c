/*
 * Renders a printable results page inside Popup.master through three content templates: head, CSS
 * and body. The head template sets the page title at render time, the CSS template adds literal
 * print styles, and the body template writes the table header with a Knockout-bound tbody. No
 * result rows are written on the server: the emitted script posts to GetResultsData and applies
 * the returned JSON as the binding context, so the table fills once the response arrives. The
 * constructor caches the dependency list in static fields, and FrameworkInitialize attaches it
 * after the control tree is built.
 */
using Calvanex.Competition.ViewModels;
using Calvanex.I18N;
namespace Calvanex.Competition.Views.CompetitionTable
{
    /// <summary>
    /// The model type is object; the results come from the client-side post, not from Model.
    /// </summary>
    public class PrintPage : Calvanex.Core.Mvc.CalvanexViewPage<object>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
    
#line default
    #line hidden
        /// <summary>
        /// Shared by all PrintPage instances; set once the first constructor has stored the
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Not assigned anywhere in this class; FrameworkInitialize passes it to
        /// SetStringResourcePointer.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the Popup.master and Print.aspx paths, handed to
        /// AddWrappedFileDependencies for each instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Static backing store for AutoHandlers.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// The virtual path is set on every instance; the dependency array is built and wrapped
        /// only while the static flag is false.
        /// </summary>
        public PrintPage() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Views/CompetitionTable/Print.aspx";
            if (!@__initialized) {
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Popup.master";
                dependencies[1] = "~/Views/CompetitionTable/Print.aspx";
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
        /// Throws InvalidCastException if the context profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Registers the templates in the order head, CSS, body, with newline literals added to the
        /// page after the head, after the CSS and after the body.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Competition.Views.CompetitionTable.PrintPage @__ctrl) {

        #line 1 "~/Views/CompetitionTable/Print.aspx"
        // Calvanex_Head, Calvanex_Css and Calvanex_Body must each match a ContentPlaceHolder ID in
        // Popup.master.
        this.MasterPageFile = "/Views/Shared/Popup.master";

        #line default
        #line hidden
            this.InitializeCulture();

        #line 4 "~/Views/CompetitionTable/Print.aspx"
            // The head template runs code (setting the title), so its builder attaches a render
            // delegate instead of adding literals.
            @__ctrl.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_15)));
            
        #line default
        #line hidden

            System.Web.UI.IParserAccessor __parser = @__ctrl;

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        
        #line 8 "~/Views/CompetitionTable/Print.aspx"
            // The CSS template is static text, so its builder adds a single literal control.
            @__ctrl.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_16)));
            
        #line default
        #line hidden

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        
        #line 51 "~/Views/CompetitionTable/Print.aspx"
            // The body template also uses a render delegate, because it resolves URLs and resource
            // strings.
            @__ctrl.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_17)));
            
        #line default
        #line hidden

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// The title is assigned during rendering of the head content, from the same resource
        /// string that the body writes as its heading.
        /// </summary>
        private void @__Render__bctrl_15(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {

            
        #line 4 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write("\n    ");
            
        #line default
        #line hidden
            
        #line 5 "~/Views/CompetitionTable/Print.aspx"
            this.Page.Title = Calvanex.I18N.Calvanex.CompetitionSettings.Results;
        
        #line default
        #line hidden
        }

        private void @__BuildControl__bctrl_15(System.Web.UI.Control @__ctrl) {
			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_15));
        }

        /// <summary>
        /// Borders are collapsed, and the table's own right and bottom borders are set to 0 while
        /// every cell draws its right and bottom border, so each grid line is drawn once; the print
        /// media rule hides the button.
        /// </summary>
        private void @__BuildControl__bctrl_16(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor __parser = @__ctrl;


        #line 8 "~/Views/CompetitionTable/Print.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style type=\"text/css\">\n        * {\n            font-family: Arial;\n " +
                    "       }\n\n        table * {\n            font-weight: normal;\n        }\n" +
                    "\n        body {\n            padding: 20px 10px;\n        }\n\n        table {\n" +
                    "            border-collapse: collapse;\n            border: solid 1px black;\n   " +
                    "         border-bottom: 0;\n            border-right: 0;\n            margin: 10p" +
                    "x 0;\n        }\n\n            table tr th,\n            table tr td {\n     " +
                    "           border-right: solid 1px black;\n                border-bottom: solid 1p" +
                    "x black;\n                padding: 3px;\n            }\n\n        .separated-line" +
                    " {\n            margin: 20px 0;\n        }\n\n        @media print {\n         " +
                    "   button {\n                display: none;\n            }\n        }\n    </styl" +
                    "e>\n"));
        
        #line default
        #line hidden

        }

        /// <summary>
        /// Writes the heading, the five-column table with a Knockout-bound body, the print button
        /// and the script that loads the data.
        /// </summary>
        private void @__Render__bctrl_17(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {

            
        #line 51 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write("\n\n    <h1>");
            
        #line default
        #line hidden
            
        #line 53 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionSettings.Results);
            
        #line default
        #line hidden
            // The header columns are Place, Name, QuestionCount, QuestionAnswered and
            // QuestionError; the tbody bindings expect every JSON row to carry properties with
            // those same names.
            @__output.Write("</h1>\n    \n    <table>\n        <thead>\n            <tr>\n                <t" +
                    "h>");
            
        #line default
        #line hidden
            
        #line 57 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.Place);
            
        #line default
        #line hidden
            @__output.Write("</th>\n                <th>");
            
        #line default
        #line hidden
            
        #line 58 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.Name);
            
        #line default
        #line hidden
            @__output.Write("</th>\n                <th>");
            
        #line default
        #line hidden
            
        #line 59 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.QuestionCount);
            
        #line default
        #line hidden
            @__output.Write("</th>\n                <th>");
            
        #line default
        #line hidden
            
        #line 60 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.QuestionAnswered);
            
        #line default
        #line hidden
            @__output.Write("</th>\n                <th>");
            
        #line default
        #line hidden
            
        #line 61 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.QuestionError);
            
        #line default
        #line hidden
            // The html binding inserts each value as HTML markup, not as escaped text.
            @__output.Write("</th>\n            </tr>\n        </thead>\n        <tbody data-bind=\"foreach: " +
                    "rows\">\n            <tr>\n                <td data-bind=\"html: Place\"></td>\n " +
                    "               <td data-bind=\"html: Name\"></td>\n                <td data-bind=\"" +
                    "html: QuestionCount\"></td>\n                <td data-bind=\"html: QuestionAnswered" +
                    "\"></td>\n                <td data-bind=\"html: QuestionError\"></td>\n            </" +
                    "tr>\n        </tbody>\n    </table>\n\n    <div class=\"separated-line\">\n        <" +
                    "button onclick=\"window.print()\">");
            
        #line default
        #line hidden
            
        #line 74 "~/Views/CompetitionTable/Print.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.Print);
            
        #line default
        #line hidden
            // window.print prints the page as it currently is; the print media rule in the CSS
            // template keeps the button off the printed sheet.
            @__output.Write("</button>\n    </div>\n\n    <script type=\"text/javascript\">\n        $.post(\'" +
                    "");
            
        #line default
        #line hidden
            
        #line 78 "~/Views/CompetitionTable/Print.aspx"
            // ko.applyBindings(json) binds the document to the response object, so the JSON root
            // has to contain a rows array for the foreach binding.
            @__output.Write(Url.Action("GetResultsData"));
            
        #line default
        #line hidden
            @__output.Write("\', function(json) {\n            ko.applyBindings(json);\n        }, \'json\'" +
                    ");\n    </script>\n");
            
        #line default
        #line hidden
        }

        /// <summary>
        /// Sets the body render delegate on the template's container control.
        /// </summary>
        private void @__BuildControl__bctrl_17(System.Web.UI.Control @__ctrl) {
			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_17));
        }

        /// <summary>
        /// The dependencies are attached after the control tree is built, and request validation is
        /// enabled last.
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
            return 500121960;
        }
    }
}
