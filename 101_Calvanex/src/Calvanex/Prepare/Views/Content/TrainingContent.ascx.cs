#pragma warning disable 1591

namespace Calvanex.Prepare.Views.Content
{
    
    public class TrainingContentUserControl : 
        Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Prepare.ViewModels.ContentShowDocsViewModel>
    {
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
        public TrainingContentUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Content/TrainingContent.ascx";
            if ((global::Calvanex.Prepare.Views.Content.TrainingContentUserControl.@__initialized == false)) {
                global::Calvanex.Prepare.Views.Content.TrainingContentUserControl.@__initialized = true;
            }
        }
        
        protected override int AutoHandlers {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
            [System.Obsolete()]
            get {
                return global::Calvanex.Prepare.Views.Content.TrainingContentUserControl.@__autoHandlers;
            }
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
            [System.Obsolete()]
            set {
                global::Calvanex.Prepare.Views.Content.TrainingContentUserControl.@__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected new System.Web.Profile.DefaultProfile Profile {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
        protected void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("<div id=\"training-content\" class=\"full-height invisible\">\n    <div class=\"right-training-container\">\n        <div class=\"right-training-head-content-container\">\n            <div class=\"right-training-head right-training-head-background\">\n                <span>");
            @__output.Write(Calvanex.I18N.Calvanex.Prepare.TrainingModule);
            @__output.Write("</span>\n            </div>\n            <div id=\"training-fitin-container\" class=\"right-training-content\">\n                <div style=\"display: table; height: 100%;\">\n                    <div style=\"display: table-cell; vertical-align: middle;\">\n                        <div id=\"training-fitin-text\">\n                            <span id=\"training-text\"></span>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n        <div class=\"right-training-bottom-container\">\n            <button id=\"start-training-button\">");
            @__output.Write(Calvanex.I18N.Calvanex.Prepare.StartTraining);
            @__output.Write("</button>\n        </div>\n    </div>\n</div>\n\n<div id=\"player-container\" class=\"player-container\">\n    <app-root playerModeNumber=\"0\"\r\n              highlightAnswerModeNumber=\"1\">\n    </app-root>\n    ");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(base.Platform, "/calvanex/angular-svg-player/js");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(base.Platform, "/calvanex/prepare/js");
            @__output.Write("</div>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
        private void @__BuildControlTree(global::Calvanex.Prepare.Views.Content.TrainingContentUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ResinClassBuilder", "14.0.0.0")]
        static TrainingContentUserControl() {
        }
    }
}
#pragma warning restore 1591
