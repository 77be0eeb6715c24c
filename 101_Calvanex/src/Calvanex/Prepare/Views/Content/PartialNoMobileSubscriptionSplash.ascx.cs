/*
 * Renders a fixed notice that the mobile subscription is missing. The notice has a heading, help
 * text on purchasing and a centered menu image, with divider blocks between them. Nothing from the
 * model is read; all text comes from the Prepare resource strings. The constructor pins the view's
 * virtual path, FrameworkInitialize installs __RenderTree as the render delegate, and rendering
 * then writes the markup straight to the output writer.
 */
namespace Calvanex.Prepare.Views.Content
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Prepare.ViewModels;
    using Prepare.ViewModels.Content;
    using Core.Mvc;
    
    public class PartialNoMobileSubscriptionSplashUserControl : CalvanexViewUserControl<MobileAppViewModel>
    {
        public PartialNoMobileSubscriptionSplashUserControl()
        {
            // The app-relative path ties this class to its .ascx file. The static flag below is
            // set by the first instance and stays true for the rest of the process.
            AppRelativeVirtualPath = "~/Views/Content/PartialNoMobileSubscriptionSplash.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }
        private static Boolean __initialized;
        private static object __stringResource;
        
        /// <summary>
        /// Backed by a static field, so a value set through any instance is seen by every instance.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        private static int __autoHandlers;
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the current profile is not a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("<h1>");
            __output.Write(I18N.Calvanex.Prepare.NoMobileSubscriptionMessage);
            __output.Write("</h1>\n\n<div class=\"calvanex-card-divider-horizontal\"></div>\n\n<div>");
            __output.Write(I18N.Calvanex.Prepare.PurchaseHelpMessage);
            __output.Write("</div>\n\n<div class=\"calvanex-card-divider-horizontal\"></div>\n\n<center>\n\t<img src=\"");
            // Url.Content turns the "~" prefix into a path rooted at the application, so the image
            // still resolves when the site runs under a virtual directory.
            __output.Write(Url.Content("~/Content/Images/MobileMenu.png"));
            __output.Write("\" \r\n\t\talt=\"");
            __output.Write(I18N.Calvanex.Prepare.MobileApp);
            __output.Write("\"\r\n\t\tclass=\"mobile-app-img\" />\n</center>");
        }
        private void __BuildControlTree(PartialNoMobileSubscriptionSplashUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderTree));
        }
        /// <summary>
        /// Base initialization runs first. Registering the render delegate afterwards makes
        /// __RenderTree produce the whole output in place of child-control rendering.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
