/*
 * Renders an HTML page with the view model's Path as a heading and a table with one row per entry
 * in Headers, HTML-encoding every model value. The constructor caches the page's file dependency
 * list once in static fields. FrameworkInitialize then sets __RenderTree as the render delegate,
 * adds the cached dependencies and turns on request input validation.
 */
namespace Calvanex.Debug.Views.DebugHeaders
{
#line 1 "..\..\Views\DebugHeaders\Index.aspx"
    using Calvanex.Debug.ViewModels;
  
#line default
#line hidden


#line 2 "..\..\Views\DebugHeaders\Index.aspx"
    public class IndexPage : System.Web.Mvc.ViewPage<IndexViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

        public IndexPage() {
            AppRelativeVirtualPath = "~/Views/DebugHeaders/Index.aspx";
            // The static flag makes only the first constructed instance build the dependency list,
            // and later instances reuse __fileDependencies.
            if (!__initialized) {
                string[] dependencies = new string[1];
                dependencies[0] = "~/Views/DebugHeaders/Index.aspx";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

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
                return Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {


 // Encoding turns characters such as < and & in the path into entities, so they show as text
 // instead of being read as markup.
 __output.Write("<html>\n<head></head>\n<body>\n    <h1>"); __output.Write(System.Web.HttpUtility.HtmlEncode(Model.Path)); __output.Write("</h1>\n\n    <table>\n    ");
 // Rows follow the enumeration order of Model.Headers. An empty collection leaves an empty table.
 foreach (var header in Model.Headers) { __output.Write("<tr>\n            <th style=\"text-align:left; padding-right: 20px;\">"); __output.Write(System.Web.HttpUtility.HtmlEncode(header.Key)); __output.Write("</th>\n            <td>"); __output.Write(System.Web.HttpUtility.HtmlEncode(header.Value)); __output.Write("</td>\n        </tr>\n    ");
 }
 __output.Write("</table>\n</body>\n</html>\n");

        }

        void __BuildControlTree(IndexPage __ctrl) {
            InitializeCulture();
            // Rendering is deferred, and __RenderTree runs only when the framework renders this
            // control.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
            // This adds the dependencies cached in the constructor. ValidateInput marks request
            // collections so their values are checked when read.
            AddWrappedFileDependencies(__fileDependencies);            Request.ValidateInput();
        }

        public override int GetTypeHashCode() {
            // This returns a constant, so every instance reports the same type hash.
            return 452539974;
        }
    }
}
#line default
#line hidden
