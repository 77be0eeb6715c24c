namespace Calvanex.Exam.Views.LmsIntegration
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Collections.Generic;
    using System.Web.UI.HtmlControls;
    using System.Web.Routing;
    using System.Web.Mvc;
    
    
    public partial class CssLinksUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationAppearanceViewModel>>
    {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public CssLinksUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/LmsIntegration/CssLinks.ascx";
            if ((global::Calvanex.Exam.Views.LmsIntegration.CssLinksUserControl.@__initialized == false))
            {
                global::Calvanex.Exam.Views.LmsIntegration.CssLinksUserControl.@__initialized = true;
            }
        }
        
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.Exam.Views.LmsIntegration.CssLinksUserControl.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Exam.Views.LmsIntegration.CssLinksUserControl.@__autoHandlers = value;
            }
        }
        
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control @__parameterContainer)
        {
            @__output.Write("<style type=\"text/css\">\n    ");
            @__output.Write(this.@Model.RealModel.LmsCss);
            @__output.Write("\n</style>\n\n<link rel=\"shortcut icon\" href=\"");
            @__output.Write(global::Calvanex.Core.Extensibility.StaticHelper.VersionSuffixedContent(this.@Url, "~/Content/Images/favicon.ico", this.@Model.CalvanexPath));
            @__output.Write("\" type=\"image/x-icon\" />\n\n");
            global::Calvanex.Core.Mvc.PlatformHelper<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationViewModel<Calvanex.Exam.ViewModels.LmsIntegration.LmsIntegrationAppearanceViewModel>> platform = this.@Platform;
            string extensionPoint = "/calvanex/exam/lms/css";
            global::System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.@Add("Prefix", this.@Model.CalvanexPath);
            global::Calvanex.UI.Helpers.PlatformExtensions.@RenderExtensions(platform, extensionPoint, parameters);
        }
        
        void @__BuildControlTree(global::Calvanex.Exam.Views.LmsIntegration.CssLinksUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__RenderTree);
        }
        
        protected override void @FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Exam.Views.LmsIntegration.CssLinksUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
