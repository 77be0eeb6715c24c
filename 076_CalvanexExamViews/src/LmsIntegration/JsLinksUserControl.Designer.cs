namespace Calvanex.Exam.Views.LmsIntegration {
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\LmsIntegration\JsLinks.ascx"
    using Calvanex.UI.Helpers;
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Views\LmsIntegration\JsLinks.ascx"
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true)]
    public partial class JsLinksUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel> {
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        private static bool __initialized;
        
        #line hidden
        
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        private static object __stringResource;
        
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        private static int __autoHandlers;
        
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        public JsLinksUserControl() {
            #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
            this.AppRelativeVirtualPath = "~/Views/LmsIntegration/JsLinks.ascx";
            if ((global::Calvanex.Exam.Views.LmsIntegration.JsLinksUserControl.__initialized == false)) {
                global::Calvanex.Exam.Views.LmsIntegration.JsLinksUserControl.__initialized = true;
            }
        }
        
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Exam.Views.LmsIntegration.JsLinksUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Exam.Views.LmsIntegration.JsLinksUserControl.__autoHandlers = value;
            }
        }
        
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            #line 47 "..\..\Views\LmsIntegration\JsLinks.ascx"
            Platform.RenderExtensions("/calvanex/exam/lms/js", new Dictionary<string, object> {
		{"Inline", true}
	})
            
            #line default
            #line hidden
            
            #line 47 "..\..\Views\LmsIntegration\JsLinks.ascx"
                                                                   ;
            
            #line default
            #line hidden
            
            #line 50 "..\..\Views\LmsIntegration\JsLinks.ascx"
            __output.Write("<script type=\"text/javascript\">\n    if (calvanexContext && calvanexContext.loadSt" +
                    "ate)\n        calvanexContext.loadState.js = true;\n</script>");
        }

        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        private static JsLinksUserControl __BuildControlTree(JsLinksUserControl __ctrl) {
            #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__ctrl.__RenderTree));

            #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
            return __ctrl;
        }
        
        #line 34 "..\..\Views\LmsIntegration\JsLinks.ascx"
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.LmsIntegration.JsLinksUserControl.__stringResource, 0);
            global::Calvanex.Exam.Views.LmsIntegration.JsLinksUserControl.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
