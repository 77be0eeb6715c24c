/*
 * Renders a breadcrumb trail from Model.Breadcrumbs, with " / " separators between entries.
 * Outside isolated integration mode, a link to the main page leads the trail. Each entry becomes a
 * link when it is available and plain encoded text otherwise. The class derives from
 * IntegratableUserControl, which supplies the IntegrationContext read at the start of rendering.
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
    using Web.Controllers.Learning;
    using Core.Mvc;
    using Domain.Exam.NHibernate.Auth;

    public class ShowBreadcrumbUserControl : IntegratableUserControl<ContentShowBreadcrumbViewModel>
    {
        public ShowBreadcrumbUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Content/ShowBreadcrumb.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }
        private static Boolean __initialized;
        private static object __stringResource;
        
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
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // Despite its name, first marks that a separator is needed before the next entry. It
            // starts true exactly when the main-page link is about to be written.
            bool first = IntegrationContext.IntegrationState != IntegrationAuthorizationContextState.isolated;
            if (first)
            {
                // The link points to the Splash controller's Index action through the route named
                // "Default".
                __output.Write(Html.RouteLink(I18N.Calvanex.Prepare.MainPage, "Default", new { Controller = "Splash", Action = "Index" }));
                __output.Write("\n");
            }
            // For example, when not isolated, entries A and B give "Main / A / B". When isolated
            // they give "A / B", because the first entry flips the flag instead of writing a
            // separator. An empty list yields only the main link, or nothing at all when isolated.
            foreach (var breadcrumb in Model.Breadcrumbs)
            {
                if (first)
                {
                    __output.Write("<span>&nbsp;/&nbsp;</span>\n    ");
                }
                else
                {
                   first = true;
                }
                __output.Write("<span>\n\t");
                if (breadcrumb.IsAvailable)
                {

                    __output.Write("<a href=\"");
                    // The link is attribute-encoded and the text HTML-encoded, so quotes or angle
                    // brackets in either cannot end the href or the tag early.
                    __output.Write(HttpUtility.HtmlAttributeEncode(breadcrumb.Link));
                    __output.Write("\">");
                    __output.Write(HttpUtility.HtmlEncode(breadcrumb.Text));
                    __output.Write("</a>\n\t");
                }
                else
                {

                    // An unavailable entry keeps its place in the trail but is written as encoded
                    // text with no anchor.
                    __output.Write(HttpUtility.HtmlEncode(breadcrumb.Text));
                    __output.Write("\n\t");
                }
                __output.Write("</span>\n");
            }
        }
        private void __BuildControlTree(ShowBreadcrumbUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderTree));
        }
        protected override void FrameworkInitialize() {
            // The base class initializes first; the delegate registered afterwards makes
            // __RenderTree render the trail.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
