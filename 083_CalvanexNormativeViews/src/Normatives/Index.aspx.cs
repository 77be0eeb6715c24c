/*
 * Serves the normatives index as a page inside the MaterialsManagement master page. Its single
 * content region sets the model's DeletationAvalible flag to false and then renders the
 * MaterialsManagementPage partial with the same model. The first constructed instance records the
 * master and page files as dependencies in a static field. FrameworkInitialize attaches those
 * dependencies to every instance, installs the content template and turns on request validation.
 */
namespace Calvanex.Normative.Views.Normatives {
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<global::Calvanex.Web.Controllers.Materials.MaterialsPageViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler  
    {
        private static bool __initialized;

        private static object __stringResource;

        private static object __fileDependencies;

        private static int __autoHandlers;

        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Normatives/Index.aspx";
            if (!__initialized) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/MaterialsManagement.master";
                dependencies[1] = "~/Views/Normatives/Index.aspx";
                // Runs only on the first construction; the wrapped dependencies are kept in a
                // static field and reused by FrameworkInitialize for every later instance.
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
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
                return this.Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        #region Generated Markup
        private void __BuildControlTree(IndexPage __ctrl) {
            #region Markup
            __ctrl.MasterPageFile = @"/Views/Shared/MaterialsManagement.master";
            this.InitializeCulture();
            // Registers __BuildControl__bctrl_17 as the builder for the master's content region
            // named Calvanex_MaterialsManagement_Content; that builder only installs
            // __Render__bctrl_17 as the render method.
            __ctrl.AddContentTemplate("Calvanex_MaterialsManagement_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_17)));
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
            #endregion
        }
        
        private void __Render__bctrl_17(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            #region Markup
            __output.Write(@"
    ");
#line 4 "Index.aspx" 
 // The flag is set before the partial call, so the shared management partial receives the model
 // with it already false.
 Model.DeletationAvalible = false; 
#line default
          global::System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((global::System.Web.Mvc.HtmlHelper)(Html)), "MaterialsManagementPage", ((object)(((object)(Model)))));
            #endregion
        }
        
        private void __BuildControl__bctrl_17(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_17));
        }
        #endregion

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // After this call, reading the request's form, query string or cookies throws
            // HttpRequestValidationException if a value looks like markup or script.
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode() {
            return 1280277885;
        }
    }
}
